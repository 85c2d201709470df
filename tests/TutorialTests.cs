/*
 * Runs the first-launch tutorial, which loads instead of the menu while pushGame is unset. Checks
 * its pinch-to-open play, the guided buttons, the hint switch and the win that sets pushGame.
 * OpenPlay does the pinch out and in that opens play.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	void OpenPlay() { Do("pinch out 12", "pinch in 12", "wait 0.1"); }

	[Fact]
	public void FirstLaunchPlaysTheTutorialAndLaterOnesGoToTheMenu()
	{
		Start(tutorialWon: false);
		Do("wait 1");
		Assert.Equal("guanka0", Scene);
		PlayerPrefs.SetInt("pushGame", 1);
		Engine.LoadLevel(0);
		Do("wait 0.1");
		Assert.Equal("mm", Scene);
	}

	[Fact]
	public void PinchingOutThenInOpensGuidedPlay()
	{
		Start(tutorialWon: false);
		// The tap before the pinch is ignored, so the right hand stays at row 10 while the state
		// is End.
		Do("click tightleft", "pinch out 12");
		Assert.Equal(10, Tile("righthand").row);
		Assert.Equal(GameState.End, GameController.instance.gameState);
		Assert.NotNull(Find("a3"));
		Assert.True(tk2dCamera.Instance.ZoomFactor >= 1.5f);
		Do("pinch in 12", "wait 0.1");
		Assert.Equal(GameState.Normal, GameController.instance.gameState);
		Assert.Null(Find("a3"));
		Assert.Null(Find("lu"));
		Assert.NotNull(Find("alu"));
		Assert.NotNull(Find("aru"));
	}

	[Fact]
	public void GuidedButtonsMoveTheHandsAndSwitchTheHintAtRowEight()
	{
		Start(tutorialWon: false);
		OpenPlay();
		Do("hold tightleft 1");
		Assert.Equal(8, Tile("righthand").row);
		Assert.Equal(9, Tile("heart2").row);
		Assert.Null(Find("tightleft"));
		Assert.NotNull(Find("rightup"));
		Assert.NotNull(Find("r2"));
		Assert.True(FirstPlay.instance.rzuo.enabled);
		Assert.False(FirstPlay.instance.r.enabled);
		int clicks = Log.Split("sound click").Length;
		// A second tap on rightup 0.2 seconds after the first adds no click sound.
		Do("click rightup", "wait 0.2", "click rightup");
		Assert.Equal(clicks + 1, Log.Split("sound click").Length);
		Do("click teaching", "wait 1.7");
		Assert.Equal(7, Find("teaching").transform.position.y);
		Do("click teachback", "wait 1.7");
		Assert.Equal(0, Find("teaching").transform.position.y);
	}

	[Fact]
	public void WinningTheTutorialSetsPushGameAndReturnsToTheMenu()
	{
		Start(tutorialWon: false);
		OpenPlay();
		Do("hold tightleft 1", "click leftright", "wait 1");
		// pushGame is written only after the win delay, which falls between one and five seconds
		// after the winning move.
		Assert.False(PlayerPrefs.HasKey("pushGame"));
		Do("wait 4");
		Assert.True(PlayerPrefs.HasKey("pushGame"));
		Assert.Equal("mm", Scene);
		Assert.Contains("sound shengli", Log);
	}
}
