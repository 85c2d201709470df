/*
 * Checks the main menu: the sound toggle, navigation to level select and more games, the objects
 * created when the menu opens, and menu sharing with its locale-dependent platform and text.
 */
using System.Text.RegularExpressions;
using cn.sharesdk.unity3d;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Each click logs one sound line only while sound is on, so this counts audible clicks.
	/// </summary>
	int Clicks { get { return Regex.Matches(Log, "sound click").Count; } }

	[Fact]
	public void SoundTogglesTheIconsTheMusicAndTheClicks()
	{
		Start();
		Do("click Sound", "wait 0.1");
		Assert.False(Globel.openMusic);
		Assert.NotNull(Find("soundoff"));
		Assert.Null(Find("soundon"));
		Assert.False(Find("bgm").GetComponent<AudioSource>().enabled);
		Assert.Equal(1, Clicks);
		Do("click Sound", "wait 0.1");
		// The count stays at 1 because the click that turns sound back on happens while it is
		// still off.
		Assert.Equal(1, Clicks);
		Assert.True(Globel.openMusic);
		Assert.NotNull(Find("soundon"));
		Assert.True(Find("bgm").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void PlayOpensTheLevelSelectAndMoreTheMoreGamesScreen()
	{
		Start();
		Do("click Play");
		Assert.Equal("level", Scene);
		Do("click Back");
		Assert.Equal("mm", Scene);
		Do("click More");
		Assert.Equal("Moregame0", Scene);
	}

	[Fact]
	public void OpeningTheMenuStartsTheRxScripts()
	{
		Start();
		Assert.Contains("read self", Log);
		Assert.Contains("start counted", Log);
		Assert.NotNull(Find("Admob"));
		Assert.NotNull(Find("MoreGame"));
		tk2dButton weixin = Find("weixin").GetComponent<tk2dButton>(), weibo = Find("weibo").GetComponent<tk2dButton>();
		Assert.Equal("ShareController(Clone)", weixin.targetObject.name);
		Assert.Equal("FACEBOOK", weixin.messageName);
		Assert.Equal("TWITTER", weibo.messageName);
	}

	[Fact]
	public void MenuSharesUseTheConfigTextOrTheFallbackAndCaptureTheScreen()
	{
		System.Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
		Start();
		// Deleting the old screenshot first means the later existence check proves this share
		// captured a new one.
		System.IO.File.Delete(System.IO.Path.Combine(data, "screen.png"));
		Do("click weixin");
		Assert.Contains("share to WeChatMoments", Log);
		Assert.Contains("Play Hearts with me", Log);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(data, "screen.png")));
		Assert.NotNull(Find("successC(Clone)"));
		Do("click weibo");
		Assert.Contains("share to SinaWeibo", Log);
		System.Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		// With the English locale, case 0 for Twitter and case 1 for Facebook return different
		// texts.
		Assert.Equal("Like it", RXMoreJson.ShareContent(0, 0, PlatformType.Twitter)["content"]);
		Assert.Equal("I unlocked a level", RXMoreJson.ShareContent(0, 1, PlatformType.Facebook)["content"]);
	}
}
