/*
 * Builds each of the game's four scenes in code. Register gives Engine one builder per scene name,
 * and when Engine loads that name the builder creates the scene's objects in order and sets their
 * inspector fields directly. Objects passed to Engine.Prefab leave the scene's object list and
 * only serve as templates for the scene scripts to copy. All fields are set here before any Awake,
 * because Engine.Frame runs Awake, Start and Update later, in the order the objects were created.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code as their scene files would hold them: the objects in their order,
/// names, tags, prefabs and inspector values. Materials and clips are blank placeholders with names only.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before Engine.Load is asked for any of these names, because Load looks the name up
	/// directly and fails on a name that is not registered; registering a name twice keeps the
	/// later builder.
	/// </summary>
	public static void Register()
	{
		Add("GameMain", GameMain);
		Add("GameOver", GameOver);
		Add("GameClear", GameClear);
		Add("GameTitle", GameTitle);
	}

	static void Add(string name, Action build)
	{
		// The closure keeps name, so each loaded scene is printed to the console before its
		// objects exist.
		Engine.Register(name, () =>
		{
			Console.WriteLine("scene " + name);
			build();
		});
	}

	static void GameMain()
	{
		Camera();
		// In this scene the object named Player holds PlayerMove; the rabbit with the Player
		// component is a separate object named PlayerMin, linked through m_GObjPlayerMin.
		PlayerMove move = new GameObject("Player").AddComponent<PlayerMove>();
		move.m_iHP = 10;
		move.m_fMSpd = 0.05f;
		move.m_GObjPlayerMin = Rabbit("PlayerMin").gameObject;
		new GameObject("FadeManager").AddComponent<FadeManager>();

		SceneMain scene = new GameObject("SceneMain").AddComponent<SceneMain>();
		Audio(scene);
		scene.m_BGM = new AudioClip("BGM");
		scene.m_SE = Clips("SE_Pick", "SE_Decision", "SE_Clock", "SE_Whistle");
		GameObject line = new GameObject("Line");
		line.AddComponent<LineRenderer>();
		// Removed from the scene's object list after its components are added, so this template
		// gets no Awake or Update and is not found by name or tag; the scene script reaches it
		// only through m_GObjLine.
		Engine.Prefab(line);
		scene.m_GObjLine = line;
		GameObject pick = new GameObject("Pick");
		// The tag is copied to every clone, so a tag search finds the copies but not this
		// template, which Prefab has taken out of the list.
		pick.tag = "Pick";
		pick.AddComponent<Pick>();
		pick.AddComponent<MeshRenderer>().material = new Material("Pick");
		Engine.Prefab(pick);
		scene.m_GObjPick = pick;
		scene.m_BuTitle = Button("タイトルへ", 82, 2, true);
		scene.m_BuGaStart = Button("", 40, 45, false);
		scene.m_BuMoStrat = Button("", 80, 80, false);
		scene.m_BuNextLevel = Button("", 40, 80, false);
		scene.m_LuGoal = Label("ゴール！", 40, 10, false);
		scene.m_LuLevelTxt = Label("レベル", 2, 2, true);
		scene.m_LuLevel = Label("", 12, 2, false);
		scene.m_LuTimeTxt = Label("時間", 2, 10, true);
		scene.m_LuTime = Label("", 12, 10, false);
		scene.m_LuHPTxt = Label("HP", 2, 18, true);
		scene.m_LuHP = Label("", 12, 18, false);
		scene.m_LuScoreTxt = Label("スコア", 2, 26, true);
		scene.m_LuScorePoint = Label("", 12, 26, false);
		// The lengths of these arrays in SceneMain set how many labels exist; result rows step 8
		// apart from y 20, so the third sits at y 36.
		for (int i = 0; i < scene.m_LuResult.Length; i++)
			scene.m_LuResult[i] = Label("", 40, 20 + i * 8, false);
		// Tutorial rows step 16 apart and only the first four start shown; the fifth, at i = 4,
		// sits at y 84 and starts hidden.
		for (int i = 0; i < scene.m_LuTutorial.Length; i++)
			scene.m_LuTutorial[i] = Label("", 82, 20 + i * 16, i < 4);

		Board board = new GameObject("Board").AddComponent<Board>();
		board.m_fBoardSize = 6f;
		GameObject panel = new GameObject("Panel");
		panel.tag = "Panel";
		panel.AddComponent<Panel>().m_Materials = Materials("Panel", "PanelPickPoss", "PanelPick", "Default");
		panel.AddComponent<MeshRenderer>();
		panel.AddComponent<BoxCollider>();
		Engine.Prefab(panel);
		board.m_GObjPanel = panel;
		GameObject terr = new GameObject("TerrPanel");
		terr.tag = "PanelTerr";
		TerrPanel terrPanel = terr.AddComponent<TerrPanel>();
		terrPanel.m_Materials = Materials("Normal", "Wall", "HPUp", "Blow", "Map");
		terr.AddComponent<MeshRenderer>();
		GameObject shadow = new GameObject("Shadow");
		shadow.AddComponent<Shadow>();
		// One half-transparent black shadow template is shared by all four terrain objects built
		// below.
		shadow.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.5f);
		Engine.Prefab(shadow);
		// Each terrain object goes in the slot whose index is its enum value, so the array must be
		// longer than the largest of these values.
		terrPanel.m_gObj[(int)PuzzleBase.enTerrPanel.enTerr_Wall] = TerrObj("Wall", shadow);
		terrPanel.m_gObj[(int)PuzzleBase.enTerrPanel.enTerr_HPUp] = TerrObj("HPUp", shadow);
		terrPanel.m_gObj[(int)PuzzleBase.enTerrPanel.enTerr_Blow] = TerrObj("Blow", shadow);
		terrPanel.m_gObj[(int)PuzzleBase.enTerrPanel.enTerr_Map] = TerrObj("Map", shadow);
		// The objects in m_gObj are not children of this template, so Prefab here does not remove
		// them; TerrObj removes each of them itself.
		Engine.Prefab(terr);
		board.m_GObjTerr = terr;
		new GameObject("GoalBoard");
	}

	static void GameOver()
	{
		Camera();
		new GameObject("FadeManager").AddComponent<FadeManager>();
		SceneGameOver scene = new GameObject("SceneGameOver").AddComponent<SceneGameOver>();
		Audio(scene);
		scene.m_SE = Clips("SE_Pick", "SE_Decision");
		scene.m_Jingle = Clips("Jingle_GameOver", "Jingle_GameMain", "Jingle_Title");
		scene.m_BuMain = Button("もう一度", 30, 70, false);
		scene.m_BuTitle = Button("タイトルへ", 55, 70, false);
		scene.m_LuGameOver = Label("GAME OVER", 35, 20, false);
		scene.m_LuScoreTxt = Label("スコア", 30, 40, false);
		scene.m_LuScore = Label("", 55, 40, false);
		scene.m_LuHScoreTxt = Label("ハイスコア", 30, 50, false);
		scene.m_LuHScore = Label("", 55, 50, false);
		Rabbit("Player");
	}

	static void GameClear()
	{
		Camera();
		// Only this scene keeps the fade object in a variable, so that SceneGameClear can be given
		// it.
		GameObject fade = new GameObject("FadeManager");
		fade.AddComponent<FadeManager>();
		SceneGameClear scene = new GameObject("SceneGameClear").AddComponent<SceneGameClear>();
		scene.m_GObjFade = fade;
		Audio(scene);
		scene.m_SE = Clips("SE_Pick", "SE_Decision");
		scene.m_BuMain = Button("もう一度", 30, 70, false);
		scene.m_BuTitle = Button("タイトルへ", 55, 70, false);
		scene.m_LuGameClear = Label("GAME CLEAR", 35, 20, false);
		scene.m_LuScoreTxt = Label("スコア", 30, 40, false);
		scene.m_LuScore = Label("", 55, 40, false);
		scene.m_LuHScoreTxt = Label("ハイスコア", 30, 50, false);
		scene.m_LuHScore = Label("", 55, 50, false);
		Rabbit("Player");
	}

	static void GameTitle()
	{
		Camera();
		GameObject canvas = new GameObject("Canvas");
		GameObject button = new GameObject("Button");
		button.transform.parent = canvas.transform;
		button.AddComponent<Button>();
	}

	static void Camera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		// Qualified because, inside Scenes, the name Camera means this method.
		camera.AddComponent<UnityEngine.Camera>();
	}

	// The rabbit: a body and two ears under the object that holds Player.
	static Player Rabbit(string name)
	{
		GameObject rabbit = new GameObject(name);
		GameObject body = new GameObject("Body");
		body.transform.parent = rabbit.transform;
		body.AddComponent<MeshRenderer>();
		GameObject earR = new GameObject("EarR");
		earR.transform.parent = rabbit.transform;
		GameObject earL = new GameObject("EarL");
		earL.transform.parent = rabbit.transform;
		Player player = rabbit.AddComponent<Player>();
		player.m_gBody = body;
		player.m_gEarR = earR;
		player.m_gEarL = earL;
		player.dfEarPos = new Vector3(0.15f, 0.5f, 0f);
		player.dfEarRot = new Vector3(330f, 20f, 0f);
		player.dfEarSca = new Vector3(0.2f, 0.5f, 0.2f);
		player.m_Mate = Materials("Rabbit", "RabbitDamage", "RabbitHappy", "RabbitLook", "RabbitRun");
		return player;
	}

	static GameObject TerrObj(string name, GameObject shadow)
	{
		GameObject g = new GameObject(name);
		TerrObj terrObj = g.AddComponent<TerrObj>();
		terrObj.m_gShadow = shadow;
		terrObj.m_fSpeed = 0.01f;
		g.AddComponent<SpriteRenderer>();
		Engine.Prefab(g);
		return g;
	}

	// SE and BGM audio sources as children of the scene object.
	static void Audio(SceneBase scene)
	{
		GameObject se = new GameObject("SE");
		// As children, both sources are removed along with the scene object, because Engine
		// removes children together with their parent.
		se.transform.parent = scene.transform;
		scene.m_AS_SE = se.AddComponent<AudioSource>();
		GameObject bgm = new GameObject("BGM");
		bgm.transform.parent = scene.transform;
		scene.m_AS_BGM = bgm.AddComponent<AudioSource>();
	}

	static SceneBase.strBUTTON Button(string name, float x, float y, bool show)
	{
		SceneBase.strBUTTON b = new SceneBase.strBUTTON();
		b.style = new GUIStyle();
		b.sName = name;
		b.vPos = new Vector2(x, y);
		b.vSize = new Vector2(16f, 8f);
		b.bShow = show;
		return b;
	}

	static SceneBase.strLABEL Label(string text, float x, float y, bool show)
	{
		SceneBase.strLABEL l = new SceneBase.strLABEL();
		l.style = new GUIStyle();
		l.style.fontSize = 3;
		l.sText = text;
		l.vPos = new Vector2(x, y);
		l.vSize = new Vector2(16f, 8f);
		l.bShow = show;
		return l;
	}

	static Material[] Materials(params string[] names)
	{
		// Makes one blank placeholder per name, in argument order, so a name's position in the
		// list is its index in the array.
		return Array.ConvertAll(names, n => new Material(n));
	}

	static AudioClip[] Clips(params string[] names)
	{
		return Array.ConvertAll(names, n => new AudioClip(n));
	}
}
