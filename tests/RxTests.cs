/*
 * Exercises the config layer: parsing the cached config, lock lists, downloading the config and
 * images from a local HTTP server, the screen and banner ad counters, the start promo and the
 * more-games scenes. Sample is the bundled config that Start copies into the data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RxTests : GameTest
{
	static string Sample { get { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.txt")); } }

	/// <summary>
	/// Only lines that begin with the text are counted.
	/// </summary>
	int Count(string text) { return Log.Split('\n').Count(l => l.StartsWith(text)); }

	[Fact]
	public void LoadJsonParsesTheCachedConfigAndCreatesTheAdmobObjectOnce()
	{
		Start();
		Assert.Single(RXMoreJson.startList);
		Assert.Single(RXMoreJson.overList);
		Assert.Equal(new[] { "MoreApp1", "MoreApp2" }, RXMoreJson.moreList.Select(r => r.App_name));
		Assert.Equal(new[] { 3, 5, 8 }, RXMoreJson.locklevelList);
		Assert.Equal(2, RXMoreJson.sharesList.Count);
		Assert.False(RXMoreJson.finishgame);
		Do("click Play", "click Back");
		// Going to level select and back must not create a second Admob object.
		Assert.Single(Engine.Active, o => o.name == "Admob");
		Assert.True(Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial());
	}

	[Fact]
	public void AnEmptyLockListLocksNoLevel()
	{
		// The lock list is one dash-separated string. Emptying it yields no locked levels and sets
		// finishgame.
		File.WriteAllText(Path.Combine(data, "data.txt"), Sample.Replace("\"3-5-8\"", "\"\""));
		Start(config: false);
		Assert.Empty(RXMoreJson.locklevelList);
		Assert.True(RXMoreJson.finishgame);
		Assert.False(RXMoreJson.IsLock(1));
		Assert.False(RXMoreJson.IsLock(3));
	}

	[Fact]
	public void MoreGameDownloadsTheConfigTheImagesAndTheDataVersion()
	{
		// Binding to port 0 gets a free port from the system, which is released again so
		// HttpListener can take it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string prefix = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		string config = Sample.Replace("https://apps.example/", prefix);
		HttpListener server = new HttpListener();
		server.Prefixes.Add(prefix);
		server.Start();
		Task.Run(() =>
		{
			while (server.IsListening)
			{
				HttpListenerContext context = server.GetContext();
				string path = context.Request.Url.AbsolutePath;
				// The server answers /config with the rewritten sample, any .png path with 24 zero
				// bytes, and anything else with 404.
				byte[] body = path == "/config" ? Encoding.UTF8.GetBytes(config) : path.EndsWith(".png") ? new byte[24] : null;
				context.Response.StatusCode = body == null ? 404 : 200;
				context.Response.OutputStream.Write(body ?? new byte[0]);
				context.Response.Close();
			}
		});
		try
		{
			GameObject go = new GameObject("MoreGame");
			go.AddComponent<MoreGame>().GetJson(prefix + "config", RXMoreJson.txturl, RXMoreJson.imageurl);
			// Downloads complete on engine frames, so frames are pumped for up to about five
			// seconds until the data version key appears.
			for (int i = 0; i < 500 && !PlayerPrefs.HasKey("RX_data_version"); i++) { Engine.Frame(); Thread.Sleep(10); }
			Assert.Equal(1, PlayerPrefs.GetInt("RX_data_version"));
			Assert.Equal(config, File.ReadAllText(RXMoreJson.txturl));
			Assert.All(new[] { 1, 2, 3, 4 }, id => Assert.True(File.Exists(RXMoreJson.imageurl + id + ".png")));
			go.GetComponent<MoreGame>().GetJson(prefix + "missing", RXMoreJson.txturl, RXMoreJson.imageurl);
			for (int i = 0; i < 500 && !Log.Contains("config download failed"); i++) { Engine.Frame(); Thread.Sleep(10); }
			Assert.Contains("config download failed", Log);
			// A failed download logs its failure and leaves the cached config as it was.
			Assert.Equal(config, File.ReadAllText(RXMoreJson.txturl));
		}
		finally { server.Close(); }
	}

	[Fact]
	public void ScreenAdsShowEveryScreenAdInterCallsOrAtOnceWhenForced()
	{
		Start();
		// The first unforced call shows nothing, the second shows an interstitial, and the third
		// nothing. A forced call then shows one at once.
		RXMoreJson.ShowScreenAdmob(false);
		Assert.Equal(0, Count("interstitial"));
		RXMoreJson.ShowScreenAdmob(false);
		Assert.Equal(1, Count("interstitial"));
		RXMoreJson.ShowScreenAdmob(false);
		Assert.Equal(1, Count("interstitial"));
		RXMoreJson.ShowScreenAdmob(true);
		Assert.Equal(2, Count("interstitial"));
		RXMoreJson.ShowBannerAdmob(true);
		Assert.Equal(1, Count("banner ca-app-pub-banner"));
	}

	[Fact]
	public void TheStartPromoShowsOnTheFirstCallAndThenEverySelfAdInterCalls()
	{
		Start();
		byte[] png = new byte[24];
		png[18] = 455 >> 8; png[19] = 455 & 255; png[23] = 128;
		File.WriteAllBytes(RXMoreJson.imageurl + "1.png", png);
		// While RX_data_version is unset, no promo is created, even with the image present.
		RXMoreJson.CreateStartAD();
		Assert.Null(Find("StartAD(Clone)"));
		PlayerPrefs.SetInt("RX_data_version", 1);
		// Four calls create two promos: one on the first call and the next after the self-ad
		// interval.
		for (int i = 0; i < 4; i++) RXMoreJson.CreateStartAD();
		Assert.Equal(2, Engine.Active.Count(o => o.name == "StartAD(Clone)"));
		GameObject promo = Find("StartAD(Clone)");
		Assert.Equal(new Vector3(2, 4, 1), promo.transform.localScale);
		Assert.Equal(100, promo.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(101, promo.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder);
	}

	[Fact]
	public void MoreGamesListTheAppsOpenTheirLinksAndGoBack()
	{
		Start();
		Do("click More");
		Assert.NotNull(Find("MoreApp1"));
		Do("click open2");
		Assert.Contains("open https://apps.example/more2", Log);
		Do("click Back");
		Assert.Equal("mm", Scene);
		// Setting is_landscape to "1" makes OnClickMoreGame open the other more-games scene, and
		// Back returns to the scene name passed in.
		RXMoreJson.adsetList[0].is_landscape = "1";
		RXMoreJson.OnClickMoreGame("level");
		Do("wait 0.1");
		Assert.Equal("Moregame1", Scene);
		Do("click Back");
		Assert.Equal("level", Scene);
	}

	[Fact]
	public void MoreGamesStayOnTheMenuWithoutACachedConfig()
	{
		Start(config: false);
		Do("click More", "wait 0.1");
		Assert.Equal("mm", Scene);
		Assert.DoesNotContain("Exception", Log);
	}
}
