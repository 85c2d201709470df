/*
 * Plays levels one and four through their input buttons and checks the camera intro, tile
 * blocking, hand and heart movement, and the win and loss paths with their sounds, panels, saved
 * progress and ads. GameWinOrOver can also be called directly after tiles are placed by hand.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static GameController Game { get { return GameController.instance; } }

	[Fact]
	public void TheCameraEasesInThenPlayOpensAndPinchZooms()
	{
		Start();
		Do("click Play", "click L1", "wait 0.5");
		Assert.Equal(2, tk2dCamera.Instance.ZoomFactor);
		// The tap lands during the camera ease-in, so the hand stays at row 6 and the state is
		// still End. Play opens only once the zoom is back at 1.
		Do("click lhDown");
		Assert.Equal(6, Tile("lefthand").row);
		Assert.Equal(GameState.End, Game.gameState);
		Do("wait 2");
		Assert.Equal(1, tk2dCamera.Instance.ZoomFactor);
		Assert.Equal(GameState.Start, Game.gameState);
		Do("pinch out 30");
		Assert.InRange(tk2dCamera.Instance.ZoomFactor, 1.69f, 1.75f);
		Do("pinch in 30");
		Assert.InRange(tk2dCamera.Instance.ZoomFactor, 0.95f, 1.0f);
		Assert.Equal(1, Find("hill").GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void TheMapHandsAndTargetsBlockTilesAndOffTheGridIsFree()
	{
		StartLevel();
		// True marks a taken tile, such as (10, 6) where the left hand starts. Negative or
		// too-large indices read as free instead of throwing.
		Assert.True(Game.Coin(0, 0));
		Assert.False(Game.Coin(11, 0));
		Assert.False(Game.Coin(5, 5));
		Assert.True(Game.Coin(10, 1));
		Assert.True(Game.Coin(10, 6));
		Assert.True(Game.Coin(11, 9));
		Assert.False(Game.Coin(-1, 3));
		Assert.False(Game.Coin(30, 0));
		Assert.False(Game.Coin(3, 17));
	}

	[Fact]
	public void HoldingAMoveButtonMovesTheHandUntilBlockedAndShowsTheTree()
	{
		StartLevel();
		Do("click lhUp");
		Assert.Equal(6, Tile("lefthand").row);
		Assert.False(Find("tree").GetComponent<MeshRenderer>().enabled);
		Do("click lhDown", "wait 0.1");
		Assert.Equal(5, Tile("lefthand").row);
		Assert.True(Find("tree").GetComponent<MeshRenderer>().enabled);
		Assert.True(Find("tree").GetComponent<tk2dSpriteAnimator>().enabled);
		Do("hold lhDown 1");
		// Held for a second, the hand moves from row 5 to row 2 and stops before a blocked tile.
		// It rests at its tile position plus the same 0.2 offset the hearts use.
		Assert.Equal(2, Tile("lefthand").row);
		Assert.Equal(Game.map.GetTilePosition(10, 2) + new Vector3(0.2f, 0.2f, 0), Find("lefthand").transform.position);
	}

	[Fact]
	public void AHeartFallsOneTileAtATimeAndRestsOnTheHand()
	{
		StartLevel();
		Do("click rhDown", "wait 0.05");
		// The row changes at once while the sprite is still above the tile. The transform catches
		// up over the next half second.
		Assert.Equal(8, Tile("heart2").row);
		Assert.True(Find("heart2").transform.position.y > Game.map.GetTilePosition(11, 8).y + 0.2f);
		Do("wait 0.5");
		Assert.Equal(Game.map.GetTilePosition(11, 8) + new Vector3(0.2f, 0.2f, 0), Find("heart2").transform.position);
		Assert.Equal(GameState.Start, Game.gameState);
	}

	[Fact]
	public void BothHeartsRestingSideBySideWin()
	{
		StartLevel();
		Do("click rhDown", "wait 0.5", "click rhDown", "wait 0.5");
		Assert.Equal(GameState.End, Game.gameState);
		Assert.NotNull(Find("shengli(Clone)"));
		Assert.Equal(-1.6f, Find("shengli(Clone)").transform.position.x, 3);
		Assert.Contains("sound shengli", Log);
		// Winning level one stores 2 under level two's progress key, the same kind of key that
		// opens levels in the level select.
		Assert.Equal(2, PlayerPrefs.GetInt("RX_game_guanka2"));
		Assert.False(Find("bgm").GetComponent<AudioSource>().enabled);
		Do("wait 3.5");
		// The victory panel appears between 3.5 and 4.5 seconds after the win, replaces the
		// in-play ui, and comes with an interstitial request.
		Assert.Null(Find("victory"));
		Do("wait 1");
		Assert.NotNull(Find("victory"));
		Assert.Null(Find("ui"));
		Assert.Contains("interstitial ca-app-pub-screen", Log);
		Do("click Next");
		Assert.Equal("guanka2", Scene);
	}

	[Fact]
	public void AHeartLandingOnSpikesLosesAndTheSnailDropsThroughThem()
	{
		StartLevel();
		Do("click lhLeft", "wait 2");
		Assert.Equal(GameState.End, Game.gameState);
		Assert.Contains("sound shibai", Log);
		Assert.NotNull(Find("siwang"));
		Assert.True(Find("shape").GetComponent<tk2dSprite>().color.a < 1);
		Assert.Equal(1, Tile("luosi").row);
		Do("wait 3.5");
		Assert.NotNull(Find("failed"));
		Assert.Null(Find("ui"));
	}

	[Fact]
	public void AHeartOffTheMapLosesOnce()
	{
		StartLevel();
		Do("click rhRight", "wait 3");
		Assert.True(Tile("heart2").row < 0);
		Assert.Equal(GameState.End, Game.gameState);
		// The heart keeps falling past row 0, yet the loss sound is logged a single time.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "sound shibai"));
		Do("wait 4");
		Assert.NotNull(Find("failed"));
	}

	[Fact]
	public void APairInAColumnWinsAndAPairApartDoesNot()
	{
		StartLevel();
		Tile("luosi").col = 20;
		Tile("heart2").col = 10;
		Tile("heart2").row = 8;
		// The snail is moved aside first, so heart2 at column 10 row 8 forms a winning pair. After
		// the reset to Start, putting the right hand under heart2 leaves the game running.
		Game.GameWinOrOver(false);
		Assert.Equal(GameState.End, Game.gameState);
		Game.gameState = GameState.Start;
		Tile("heart2").row = 9;
		Tile("righthand").col = 10;
		Tile("righthand").row = 8;
		Game.GameWinOrOver(false);
		Assert.Equal(GameState.Start, Game.gameState);
	}

	[Fact]
	public void EndButtonsRestartGoHomeAndOpenMoreGames()
	{
		StartLevel("L4");
		Do("click lhLeft", "wait 6", "click ReStart");
		Assert.Equal("guanka4", Scene);
		Do("wait 2.5", "click lhLeft", "wait 6", "click share");
		Assert.Contains("share to Facebook", Log);
		Do("click BackHome");
		Assert.Equal("mm", Scene);
		Do("click Play", "click L1", "wait 2.5", "click rhDown", "wait 0.5", "click rhDown", "wait 5", "click More");
		Assert.Equal("Moregame0", Scene);
		Assert.Equal("mm", RXMoreJson.backSenceName);
	}

	[Fact]
	public void InPlayButtonsActOnlyDuringPlay()
	{
		Start();
		// These taps fall inside the 2.5 second intro and do nothing. After the intro, the second
		// restart logs an interstitial.
		Do("click Play", "click L2", "click ReStartUI", "click BackHomeUI");
		Assert.Equal("guanka2", Scene);
		Assert.DoesNotContain("interstitial", Log);
		Do("wait 2.5", "click ReStartUI", "wait 2.5", "click ReStartUI");
		Assert.Contains("interstitial", Log);
		Do("wait 2.5", "click BackHomeUI");
		Assert.Equal("mm", Scene);
	}
}
