// What the engine's scene files would hold, for each level the scripts load (no scene file is written): the objects,
// their scripts and the fields the scenes set, with blank placeholder art.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers one builder per level name in Engine.levels. Engine.Load runs the builder inside
/// Engine.Build, so each object gets Awake only after the builder has set its fields. Sprite, Text
/// and Script make the objects. Menu builds the screens that are a background with labelled
/// buttons, and Initial, Intro, MainMenu and InGame build the other levels by hand. Scripts find
/// one another by their type's name.
/// </summary>
static class Levels {
	public static void Fill() {
		Engine.levels["Initial"] = Initial;
		Engine.levels["Intro"] = Intro;
		Engine.levels["MainMenu"] = MainMenu;
		Engine.levels["LevelSelect"] = () => Menu<LevelSelect>("Easy", "Medium", "Hard", "Back");
		Engine.levels["MultiplayerSelect"] = () => Menu<MultiplayerSelect>("Local", "Online");
		Engine.levels["HowToPlay"] = () => Menu<HowToPlay>("Back");
		Engine.levels["Credits"] = () => Menu<Credits>("GoToReload", "Back");
		Engine.levels["InGame"] = InGame;
	}// end Fill

	// A placeholder sprite: an object with a renderer and the given component.
	static T Sprite<T>(string name, float x, float y, Transform parent) where T : Component, new() {
		GameObject go = new GameObject(name);
		// The parent is set first, so the position written next is relative to it. The renderer is
		// what makes `look` list the object.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.AddComponent<Renderer>();
		return go.AddComponent<T>();
	}// end Sprite

	static SpriteText Text(string name, float x, float y, Transform parent) {
		return Sprite<SpriteText>(name, x, y, parent);
	}// end Text

	static T Script<T>() where T : Component, new() {
		// Each script gets its own object named after its type and no renderer, so `look` skips
		// it, while `tap` finds it by that type name.
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}// end Script

	// A scrolling background, the script, and a labelled button for each of its methods.
	static T Menu<T>(params string[] buttons) where T : Component, new() {
		// 12 by 18 units fills the screen: orthographicSize 9 spreads 18 units over 480 pixels,
		// about 26.7 pixels each, so the 320-pixel width is 12 units.
		Sprite<WalkableBG>("background", 0, 0, null).transform.localScale = new Vector3(12, 18, 1);
		for (int i = 0; i < buttons.Length; i++)
			Sprite<UIButton>(typeof(T).Name + "." + buttons[i], 0, 5 - 2 * i, null).gameObject.AddComponent<SpriteText>().Text = buttons[i];
		return Script<T>();
	}// end Menu

	static void Initial() {
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 9;
		camera.AddComponent<DontDestroy>();
		SoundManager sound = Script<SoundManager>();
		sound.audioClips = new List<AudioClip>();
		// One clip for each public field of SoundList, named by that field's value, which must be
		// a static string.
		foreach (System.Reflection.FieldInfo clip in typeof(SoundList).GetFields())
			sound.audioClips.Add(new AudioClip { name = (string)clip.GetValue(null) });
		Script<InitialScene>();
		Script<CenaLoader>().sceneToLoad = "Intro";
	}// end Initial

	static void Intro() {
		IntroLogoReload intro = Script<IntroLogoReload>();
		intro.logoReload = new Texture2D(256, 256);
		intro.fadeColor = new Color(0, 0, 0);
		intro.fadeTime = 2;
		intro.showTime = 1;
		intro.levelToLoad = "MainMenu";
	}// end Intro

	static void MainMenu() {
		MainMenu menu = Menu<MainMenu>("Play", "Multiplayer", "HowToPlay", "Credits", "SwitchSound", "Facebook", "Quit");
		menu.soundOn = Sprite<PackedSprite>("soundOn", 3, -3, null).gameObject;
		menu.soundOff = Sprite<PackedSprite>("soundOff", 3, -3, null).gameObject;
		// Found by the name Menu gave the button; null if none has it.
		menu.btnQuit = Engine.scene.Find(go => go.name == "MainMenu.Quit");
	}// end MainMenu

	static void InGame() {
		// The tile prefab: an asset outside the level, copied by Grid.
		Engine.asset = true;
		GameObject tile = new GameObject("Tile");
		tile.AddComponent<Tile>();
		tile.AddComponent<Collider>();
		Sprite<PackedSprite>("cubo", 0, 0, tile.transform);
		Text("numero", 0, 0, tile.transform);
		Engine.asset = false;

		Grid grid = Script<Grid>();
		grid.tilePrefab = tile;
		grid.rows = 6;
		grid.cols = 8;
		grid.diamantes = 11;
		grid.borda = Sprite<PackedSprite>("borda", 0, 0, grid.transform).gameObject;

		Jogo jogo = Script<Jogo>();
		jogo.grid = grid;
		jogo.player1 = Player<Player>(jogo, 1, new Color(0, 0, 1));
		jogo.player2ia = Player<IAPlayer>(jogo, 2, new Color(1, 0, 0));
		// Both second players exist at once as red player 2.
		jogo.player2 = Player<Player>(jogo, 2, new Color(1, 0, 0));
		jogo.currentJogador = jogo.player1;
		jogo.txtPlayer1 = Text("txtPlayer1", -4, 5.5f, null);
		jogo.txtPlayer2 = Text("txtPlayer2", 4, 5.5f, null);
		jogo.turnBlue = Sprite<PackedSprite>("turnBlue", 0, 4, null).gameObject;
		jogo.turnRed = Sprite<PackedSprite>("turnRed", 0, 4, null).gameObject;
		jogo.target = Sprite<PackedSprite>("target", 0, 0, null).transform;
		jogo.style = new GUIStyle();

		PainelGameOver painel = Script<PainelGameOver>();
		foreach (string child in new string[] { "fundoYouWin", "diamantePlayer1", "diamantePlayer2", "textYouWin", "textYouLose", "star1", "star2" })
			Sprite<PackedSprite>(child, 0, 2, painel.transform);
		Sprite<UIButton>("playAgain", 0, -3, painel.transform);
		jogo.painelGameOver = painel;

		OnlineMessage message = Script<OnlineMessage>();
		message.grid = grid;
		message.panel = Sprite<PackedSprite>("panel", 0, 4, message.transform);
		message.text = Text("status", 0, 4, message.transform);
		message.load = Sprite<PackedSprite>("load", 0, 3, message.transform);
	}// end InGame

	static Player Player<T>(Jogo jogo, int playerType, Color color) where T : Player, new() {
		T player = Script<T>();
		player.jogo = jogo;
		player.playerType = playerType;
		player.color = color;
		return player;
	}// end Player
}
