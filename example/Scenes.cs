/*
 * Builds each scene of the build list in code for the headless engine. Register fixes the frame
 * step, adds the scene builders in build-index order and registers prefabs and textures inside
 * Engine.Assets, so they stay out of every scene until cloned. Each scene builder calls Common
 * first and then adds its objects, components and field values; Make, Sprite and Button only
 * create, parent and wire objects. All levels share one map.json text and place their pieces
 * through the tile map's positions.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The Unity host's part: builds in code, for each scene of the build list, only the objects,
/// components and field values that the scripts look up, and registers the prefabs and blank
/// placeholder textures that Resources.Load asks for.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// This is read in the static initializer, so a missing file makes the first use of Scenes
	/// throw before any scene is built.
	/// </summary>
	static string mapJson = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels", "map.json"));

	public static void Register()
	{
		Time.deltaTime = 1f / 60;
		// The order of adding sets the build index: guanka0 is 0, mm 1, level 2, guanka1 to
		// guanka25 are 3 to 27, and Moregame0 and Moregame1 are 28 and 29.
		Engine.AddScene("guanka0", () => Level(true));
		Engine.AddScene("mm", Menu);
		Engine.AddScene("level", LevelSelect);
		// Every lambda calls the same Level(false), so all 25 numbered levels are built alike. The
		// loop variable is not captured.
		for (int i = 1; i <= 25; i++) Engine.AddScene("guanka" + i, () => Level(false));
		Engine.AddScene("Moregame0", MoreGames);
		Engine.AddScene("Moregame1", MoreGames);
		// Objects made inside Prefabs are flagged as assets. They are not added to Engine.objects,
		// GameObject.Find cannot see them, and they are not woken until Instantiate clones them.
		Engine.Assets(Prefabs);
	}

	static void Prefabs()
	{
		Resources.Register("Prefabs/shengli", Make("shengli"));
		GameObject share = Make("ShareController");
		share.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
		share.AddComponent<ShareGameobject>();
		Resources.Register("MoreGame/ShareController", share);
		GameObject startAd = Make("StartAD");
		startAd.AddComponent<SpriteRenderer>();
		Make("close", startAd).AddComponent<SpriteRenderer>();
		Make("download", startAd).AddComponent<SpriteRenderer>();
		Resources.Register("MoreGame/StartAD", startAd);
		foreach (string c in new[] { "C", "O" })
		{
			GameObject panel = Sprite("ShareLockLevelUI" + c, null);
			// C builds the China panel and O the other one; registered names end in that letter,
			// as in ShareLockLevelUIC.
			panel.AddComponent<ShareLockLevelUI>().country = c == "C" ? ShareCountry.China : ShareCountry.Other;
			Sprite("text", panel);
			Sprite("Close", panel).AddComponent<tk2dButton>();
			Sprite("Share", panel).AddComponent<tk2dButton>();
			Resources.Register("MoreGame/ShareLockLevelUI" + c, panel);
			foreach (string result in new[] { "success", "fail" })
			{
				GameObject sprite = Make(result + c);
				sprite.AddComponent<SpriteRenderer>();
				Resources.Register("MoreGame/" + result + c, sprite);
			}
		}
		GameObject collection = Make("Rx_share_all_spritecollition");
		collection.AddComponent<tk2dSpriteCollectionData>();
		Resources.Register("Rx_share_all_spritecollition Data/Rx_share_all_spritecollition", collection);
		foreach (string texture in new[] { "mm_but_weixin", "mm_but_weibo", "mm_but_f", "mm_but_w" })
		{
			// Each name is registered twice, plain and with _level, each time as a separate blank
			// 64 by 64 texture.
			Resources.Register(texture, new Texture2D(64, 64));
			Resources.Register(texture + "_level", new Texture2D(64, 64));
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// SetActive(true) wakes the object unless a scene is loading or the object is an asset.
		// Passing false keeps it and its children asleep until they are activated.
		go.SetActive(active);
		return go;
	}

	static GameObject Sprite(string name, GameObject parent, bool active = true)
	{
		GameObject go = Make(name, parent, active);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<tk2dSprite>();
		// The collider is what makes the sprite pressable, since Engine.Mouse ignores objects
		// without an enabled Collider.
		go.AddComponent<BoxCollider>();
		return go;
	}

	static GameObject Button(string name, GameObject target, string message, GameObject parent = null)
	{
		GameObject go = Make(name, parent);
		// A null target or empty message is allowed here. tk2dButton then sends nothing, unless
		// the caller wires it afterwards, as Back and ReStart do.
		go.AddComponent<BoxCollider>();
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return go;
	}

	static AudioClip Clip(string name)
	{
		// A clip carries only a name, which AudioSource prints when played.
		return new AudioClip { name = name };
	}

	/// <summary>The camera, the button click and the background music that every scene has.</summary>
	static GameObject Common()
	{
		GameObject camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		GameObject sound = Make("ButtonSound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<ButtonSoundController>().click = Clip("click");
		GameObject music = Make("bgm");
		music.AddComponent<AudioSource>().clip = Clip("bgm");
		music.AddComponent<SoundController>();
		// The camera is returned so that Level can add FirstCamera or CameraController to it.
		return camera;
	}

	static void Menu()
	{
		Common();
		GameObject menu = Make("MainMenu");
		MainMenu script = menu.AddComponent<MainMenu>();
		script.soundon = Make("soundon");
		script.soundoff = Make("soundoff");
		Button("Play", menu, "PlayGame");
		Button("Sound", menu, "PlaySound");
		Button("More", menu, "PlayMore");
		// These two buttons get no target, so pressing them sends nothing through tk2dButton. Each
		// carries a SpriteRenderer.
		script.weixin = Button("weixin", null, "");
		script.weibo = Button("weibo", null, "");
		script.weixin.AddComponent<SpriteRenderer>();
		script.weibo.AddComponent<SpriteRenderer>();
	}

	static void LevelSelect()
	{
		Common();
		GameObject manager = Make("SceneManager");
		SceneManager script = manager.AddComponent<SceneManager>();
		script.page = Make("page");
		script.dian1 = Make("dian1");
		script.dian2 = Make("dian2");
		// Guankas[i] is the button of level i+1 under page: index 0 is L1, which sends Load1 to
		// the manager.
		script.Guankas = new tk2dButton[25];
		for (int i = 0; i < 25; i++)
		{
			GameObject level = Button("L" + (i + 1), manager, "Load" + (i + 1), script.page);
			// Only level 1 starts with its renderer disabled and its lock inactive; levels 2 to 25
			// have an enabled renderer and an active lock.
			level.AddComponent<MeshRenderer>().enabled = i > 0;
			Make("lock", level, i > 0);
			Make("number", level);
			Make("star", level);
			script.Guankas[i] = level.GetComponent<tk2dButton>();
		}
		Button("Back", manager, "BackHome");
	}

	static void MoreGames()
	{
		Common();
		// There is one entry per item of RXMoreJson.moreList, named after its app and holding its
		// index. The open buttons are numbered from 1, so entry 0 gets open1. An empty list leaves
		// only the back button.
		for (int i = 0; i < RXMoreJson.moreList.Count; i++)
		{
			GameObject entry = Make(RXMoreJson.moreList[i].App_name);
			entry.AddComponent<RXMoreItem>().index = i;
			Button("open" + (i + 1), null, "", entry).AddComponent<RXOpen>();
		}
		// Back sends Back to itself, where the added RXMoreItem handles it by loading
		// RXMoreJson.backSenceName.
		GameObject back = Button("Back", null, "Back");
		back.GetComponent<tk2dButton>().targetObject = back;
		back.AddComponent<RXMoreItem>();
	}

	static TileMapPosition Piece(string name, tk2dTileMap map, int col, int row, TargetType type = TargetType.Taoxin)
	{
		GameObject go = Make(name);
		// The 0.2 offset centres the piece in a 0.4 tile. For example, col 10 and row 6 with the
		// map at (-6, -3.4) give (-1.8, -0.8).
		go.transform.position = map.GetTilePosition(col, row) + new Vector3(0.2f, 0.2f, 0);
		TileMapPosition tmp = go.AddComponent<TileMapPosition>();
		tmp.targrtType = type;
		return tmp;
	}

	static TileMapPosition Heart(string name, tk2dTileMap map, int col, int row)
	{
		TileMapPosition heart = Piece(name, map, col, row);
		heart.gameObject.AddComponent<MeshRenderer>();
		heart.gameObject.AddComponent<tk2dSprite>();
		heart.gameObject.AddComponent<FreeDown>();
		Sprite("shape", heart.gameObject);
		// siwang starts inactive, so it is neither woken nor pressable until something activates
		// it.
		Sprite("siwang", heart.gameObject, false);
		return heart;
	}

	/// <summary>
	/// A level (guanka1..25) or, with tutorial, guanka0. One map serves all; the layout lets a player
	/// win (right hand down twice), lose on the spikes (left hand left), lose through the hole in
	/// the floor (right hand right), drop the snail through the spikes (after the left heart) and
	/// show the tree (left hand down).
	/// </summary>
	static void Level(bool tutorial)
	{
		GameObject camera = Common();
		tk2dTileMap map = Make("TileMap").AddComponent<tk2dTileMap>();
		map.transform.position = new Vector3(-6, -3.4f, 0);
		GameObject game = Make("GameController");
		game.AddComponent<AudioSource>();
		GameController controller = game.AddComponent<GameController>();
		controller.map = map;
		// Each level gets its own TextAsset over the same map text.
		controller.mapJson = new TextAsset(mapJson);
		controller.clips = new[] { Clip("qipao"), Clip("shengli"), Clip("shibai") };
		// The tutorial raises the left hand to row 9 from 6 and the right hand to row 10 from 8.
		// The hearts always sit one row above their hand.
		int leftRow = tutorial ? 9 : 6, rightRow = tutorial ? 10 : 8;
		TileMapPosition left = Piece("lefthand", map, 10, leftRow), right = Piece("righthand", map, 11, rightRow);
		left.gameObject.AddComponent<MoveController>();
		right.gameObject.AddComponent<MoveController>();
		controller.hands = new[] { left.gameObject, right.gameObject };
		controller.taoxin = new[] { Heart("heart1", map, 10, leftRow + 1), Heart("heart2", map, 11, rightRow + 1) };

		// victory and failed start inactive, so their buttons stay asleep and Engine.Mouse ignores
		// presses on them until they are activated.
		GameObject victory = Make("victory", null, false);
		foreach (string message in new[] { "Next", "ReStart", "BackHome", "More" }) Button(message, game, message, victory);
		controller.victoryUI = victory;
		controller.weixin = Sprite("weixin", victory);
		controller.weibo = Sprite("weibo", victory);
		controller.weixin.AddComponent<tk2dButton>();
		controller.weibo.AddComponent<tk2dButton>();
		GameObject failed = Make("failed", null, false);
		// This ReStart targets itself so that FailScript receives the message, while BackHome
		// below goes to the GameController.
		GameObject restart = Button("ReStart", null, "ReStart", failed);
		restart.GetComponent<tk2dButton>().targetObject = restart;
		restart.AddComponent<FailScript>();
		Button("BackHome", game, "BackHome", failed);
		GameObject share = Sprite("share", failed);
		share.AddComponent<tk2dButton>();
		share.AddComponent<WeixinOrFb>();
		controller.failedUI = failed;
		controller.ui = Make("ui");
		Button("ReStartUI", game, "ReStartUI", controller.ui);
		Button("BackHomeUI", game, "BackHomeUI", controller.ui);

		if (tutorial)
		{
			// In the tutorial the targets are only the two hearts. It returns before the spikes,
			// snail, tree, scenery and move buttons are made, and its camera gets FirstCamera
			// instead of CameraController.
			controller.targetGameObjects = controller.taoxin;
			FirstCamera zoom = camera.AddComponent<FirstCamera>();
			zoom.a1 = Make("a1"); zoom.a2 = Make("a2"); zoom.a3 = Make("a3"); zoom.a4 = Make("a4");
			zoom.lu = Make("lu"); zoom.ru = Make("ru");
			zoom.alu = Make("alu", null, false); zoom.aru = Make("aru", null, false);
			FirstPlay play = Make("FirstPlay").AddComponent<FirstPlay>();
			play.l1 = Make("l1"); play.l2 = Make("l2"); play.r1 = Make("r1"); play.r2 = Make("r2");
			play.lefthand = left.gameObject;
			play.righthand = right.gameObject;
			// Guide hands each guide's collider out through the out parameter into a FirstPlay
			// field. The down guides start active and the up guides inactive.
			play.leftright = Guide("leftright", left, Direction.Down, true, out play.l);
			play.leftup = Guide("leftup", left, Direction.Up, false, out play.lyou);
			play.tightleft = Guide("tightleft", right, Direction.Down, true, out play.r);
			play.rightup = Guide("rightup", right, Direction.Up, false, out play.rzuo);
			GameObject teaching = Make("teaching");
			teaching.AddComponent<BoxCollider>();
			teaching.AddComponent<TeachingScripts>();
			Button("teachback", teaching, "Move");
			return;
		}
		camera.AddComponent<CameraController>();
		// The spikes sit in column 10, row 1, below the left hand. The snail at row 8 sits
		// directly above heart1, and FreeDown is added to it.
		TileMapPosition spikes = Piece("dici", map, 10, 1, TargetType.Dici);
		TileMapPosition snail = Piece("luosi", map, 10, 8, TargetType.Luosi);
		snail.gameObject.AddComponent<FreeDown>();
		// The order is spikes, heart1, heart2, snail.
		controller.targetGameObjects = new[] { spikes, controller.taoxin[0], controller.taoxin[1], snail };
		GameObject tree = Make("tree");
		tree.AddComponent<MeshRenderer>();
		tree.AddComponent<tk2dSpriteAnimator>();
		TreeAnimation treeAnimation = tree.AddComponent<TreeAnimation>();
		treeAnimation.col = 10;
		treeAnimation.row = 5;
		GameObject scenery = Make("scenery");
		scenery.AddComponent<ColorAnimation>();
		Sprite("hill", scenery);
		// This makes eight buttons under ui, named lh or rh plus the direction in enum order, such
		// as lhLeft or rhDown. Each one points its MoveButton at its hand.
		foreach (TileMapPosition hand in new[] { left, right })
			foreach (Direction dir in Enum.GetValues(typeof(Direction)))
			{
				GameObject button = Make((hand == left ? "lh" : "rh") + dir, controller.ui);
				button.AddComponent<BoxCollider>();
				MoveButton move = button.AddComponent<MoveButton>();
				move.target = hand.gameObject;
				move.dir = dir;
			}
	}

	static GameObject Guide(string name, TileMapPosition hand, Direction dir, bool active, out BoxCollider collider)
	{
		GameObject go = Make(name, null, active);
		collider = go.AddComponent<BoxCollider>();
		YinDaoButton button = go.AddComponent<YinDaoButton>();
		button.target = hand.gameObject;
		button.dir = dir;
		return go;
	}
}
