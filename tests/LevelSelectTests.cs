/*
 * Drives the level select screen from the menu and checks lock icons, page swipes, and what
 * tapping a level does under each share outcome. ShareSDK.answer chooses the simulated share
 * result.
 */
using cn.sharesdk.unity3d;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	/// <summary>
	/// Child 0 and child 1 of a level button are always shown one at a time. The level counts as
	/// locked only when child 0 is shown and the button itself renders.
	/// </summary>
	static bool Locked(int level)
	{
		Transform button = Find("L" + level).transform;
		Assert.Equal(button.GetChild(0).gameObject.activeSelf, !button.GetChild(1).gameObject.activeSelf);
		return button.GetChild(0).gameObject.activeSelf && button.gameObject.GetComponent<MeshRenderer>().enabled;
	}

	[Fact]
	public void LevelsShowLockedFromTheConfigUnlessProgressOpensThem()
	{
		// The sample config locks levels 3, 5 and 8. A stored progress of 5 opens level 5, levels
		// 3 and 8 stay locked, and level 4 was never in the list.
		PlayerPrefs.SetInt("RX_game_guanka5", 5);
		Start();
		Do("click Play", "wait 0.1");
		Assert.True(Locked(3));
		Assert.True(Locked(8));
		Assert.False(Locked(4));
		Assert.False(Locked(5));
		Assert.False(RXMoreJson.IsLock(1));
	}

	[Fact]
	public void SwipesTurnThePageAndShortMovesCountAsTaps()
	{
		Start();
		// A 150 swipe turns the page. A 90 swipe neither turns it nor registers a tap, and a 50
		// swipe registers a tap. So the tap limit lies between 50 and 90, and a page turn needs
		// more than 90.
		Do("click Play", "swipe -150", "wait 0.6");
		Assert.Equal(-12.65f, Find("page").transform.position.x, 3);
		Assert.Equal(0.488f, Find("dian1").transform.position.x, 3);
		Do("swipe 90", "wait 0.6");
		Assert.False(Find("SceneManager").GetComponent<SceneManager>().onClickButton);
		Assert.Equal(-12.65f, Find("page").transform.position.x, 3);
		Do("swipe 150", "wait 0.6");
		Assert.Equal(0, Find("page").transform.position.x, 3);
		Do("swipe 50");
		Assert.True(Find("SceneManager").GetComponent<SceneManager>().onClickButton);
	}

	[Fact]
	public void TappingALevelLoadsItOrShowsTheSharePanel()
	{
		Start();
		Do("click Play", "click L1");
		Assert.Equal("guanka1", Scene);
		Do("wait 2.5", "click BackHomeUI", "click Play", "click L4");
		Assert.Equal("guanka4", Scene);
		Assert.Equal(4, Globel.now);
		Do("wait 2.5", "click BackHomeUI", "click Play", "click L3");
		// A locked level keeps the level scene and opens the share panel instead. The English
		// locale picks the panel ending in O, the Chinese one the panel ending in C.
		Assert.Equal("level", Scene);
		Assert.NotNull(Find("ShareLockLevelUIO(Clone)"));
		Assert.Equal(102, Find("ShareLockLevelUIO(Clone)").GetComponent<tk2dSprite>().SortingOrder);
		Do("click Close", "wait 0.1");
		Assert.Null(Find("ShareLockLevelUIO(Clone)"));
		System.Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
		Do("click L5");
		Assert.NotNull(Find("ShareLockLevelUIC(Clone)"));
	}

	[Fact]
	public void SharingUnlocksTheTappedLevelAndAFailedShareClearsIt()
	{
		Start();
		ShareSDK.answer = ResponseState.Fail;
		Do("click Play", "click L3", "click Share", "wait 0.1");
		Assert.Contains("share to Facebook", Log);
		Assert.NotNull(Find("failO(Clone)"));
		// Failed and cancelled shares both leave the remembered level name empty, so only a
		// successful share loads the tapped level.
		Assert.Equal("", RXMoreJson.sharelocksencename);
		Assert.Equal("level", Scene);
		ShareSDK.answer = ResponseState.Cancel;
		Do("click L3", "click Share", "wait 0.1");
		Assert.Equal("", RXMoreJson.sharelocksencename);
		Assert.False(RXMoreJson.shareSucess);
		ShareSDK.answer = ResponseState.Success;
		Do("click L3", "click Share", "wait 0.1");
		Assert.Contains("share successfully", Log);
		Assert.Equal("guanka3", Scene);
		Assert.Null(Find("ShareLockLevelUIO(Clone)"));
	}
}
