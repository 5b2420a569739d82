/*
 * Starts the program in one of four modes. "http" prints a single GET reply and exits. "game",
 * "lego" and "socketio" build a scene of GameObjects in code and then read commands from the
 * console. Each command acts through Host, the scene's buttons or the facades, and is followed by
 * one frame. Scene objects are found by the path of their names from the root, which Find, Press
 * and Look all match in the same way.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds a scene in code, as the engine would load it, runs the engine stand-in's player
/// loop and takes typed commands, one a line, running one frame after each.
/// </summary>
public static class Program
{
	private const string MODES = "Modes: game [WIDTHxHEIGHT] | lego | socketio URL | http HOST PORT [PATH]";
	private const string COMMANDS = "Commands: press PATH | click CAPTION | type LABEL=TEXT | key CODE | wait SECONDS | fight won|lost STUDS PICKUPS ALIVE | look";

	public static void Main(string[] args)
	{
		// With no arguments the mode is empty, so usage is printed and the program exits.
		string mode = args.Length > 0 ? args[0] : "";
		if (mode == "http")
		{
			// The port is args[2] and the path defaults to "/". No scene is built in this mode.
			Console.WriteLine(HttpExample.Get(args[1], int.Parse(args[2]), args.Length > 3 ? args[3] : "/"));
			return;
		}
		if (mode == "game")
		{
			// "800x600" becomes width 800 and height 600. Without a size, 1024x768 is used.
			string[] size = (args.Length > 1 ? args[1] : "1024x768").Split('x');
			BuildGame(int.Parse(size[0]), int.Parse(size[1]));
		}
		else if (mode == "lego") { BuildLego(); }
		else if (mode == "socketio") { BuildSocketIO(args[1]); }
		else
		{
			Console.WriteLine(MODES);
			return;
		}
		// One frame runs before the first command is read.
		Host.Frame();
		string line;
		// Reading stops at the end of input or once Host reports it is quitting.
		while (!Host.Quitting && (line = Console.ReadLine()) != null) { Command(line); }
	}

	/// <summary>
	/// Runs one command, then one frame.
	/// </summary>
	public static void Command(string line)
	{
		// The line is split into at most two parts so the argument keeps its spaces. For example,
		// "click Fight now" gives "click" and "Fight now".
		string[] words = line.Trim().Split(new char[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "press": Press(rest); break;
			case "click": Host.Click(rest); break;
			// "type Name=Bob" types "Bob" into the label "Name". Without an '=', IndexOf gives -1
			// and Substring throws.
			case "type": Host.Type(rest.Substring(0, rest.IndexOf('=')), rest.Substring(rest.IndexOf('=') + 1)); break;
			// The argument must be a KeyCode member name with exact case, because Enum.Parse here
			// is case-sensitive.
			case "key": Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
			case "wait":
				// "wait 1" runs frames for i from 1 to 29, about 33 ms apart. The frame after the
				// switch brings the total to 30. The wait ends early if Host starts quitting.
				for (int i = 1; i < float.Parse(rest) * 30 && !Host.Quitting; i++)
				{
					Host.Frame();
					Thread.Sleep(33);
				}
				break;
			case "fight": Fight(rest.Split(' ')); break;
			case "look": Look(); break;
			default: Console.WriteLine(COMMANDS); break;
		}
		// Every command, including an unknown one, is followed by this frame.
		Host.Frame();
	}

	/// <summary>
	/// The first GameObject whose path ends with the given one, inactive ones too.
	/// </summary>
	public static GameObject Find(string path)
	{
		// Returns null when nothing matches. The order of Host._objects decides which object wins
		// among several matches.
		return Host._objects.FirstOrDefault(go => Matches(go, path));
	}

	private static bool Matches(GameObject go, string path)
	{
		// The "/" prefix keeps "Next" matching "FlowFacade/TutorialScreen/Next" but not
		// "FlowFacade/XNext".
		return PathOf(go) == path || PathOf(go).EndsWith("/" + path);
	}

	private static string PathOf(GameObject go)
	{
		// Builds the path from the root down, for example "FlowFacade/ResultsScreen/Next".
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>
	/// A click as NGUI's camera gives it: OnClick is sent to the button's object, unless it is disabled.
	/// </summary>
	private static void Press(string path)
	{
		// The first matching button is used, even if a later match is enabled.
		UIButton button = UnityEngine.Object.FindObjectsOfType<UIButton>().FirstOrDefault(b => Matches(b.gameObject, path));
		if (button == null) { Console.WriteLine("No button " + path); }
		else if (!button.isEnabled) { Console.WriteLine("Button " + path + " is disabled"); }
		else { button.gameObject.SendMessage("OnClick"); }
	}

	/// <summary>
	/// Stands in for the fight, which is not part of this code: sets its outcome and counts, then ends it.
	/// </summary>
	private static void Fight(string[] result)
	{
		// Arguments are won|lost, studs, pickups and the number of members alive. Fewer than four
		// words throws.
		ManagerFight fight = ManagerFight._pInstance;
		Console.WriteLine("Fight: " + fight._pTeamPlayer1 + ", " + fight._pTeamPlayer2 + ", " + fight._pTeamPlayer3 + " against " + fight._pEnemy);
		fight._pPlayerWon = result[0] == "won";
		GameDefines.GlobalDefines._inGameStuds = int.Parse(result[1]);
		GameDefines.GlobalDefines._pickUpsCollected = int.Parse(result[2]);
		// An ALIVE value of 2 gives [true, true, false], and 0 marks all three as down.
		for (int i = 0; i < fight._teamMembersAlive.Length; i++) { fight._teamMembersAlive[i] = i < int.Parse(result[3]); }
		// The "End" link is followed from whatever screen is current. FlowFacade logs a message if
		// that screen has no such link.
		Facades<FlowFacade>.Instance.FollowLink("End");
	}

	private static void Look()
	{
		// Only root objects start the walk, because each root prints its own children.
		foreach (GameObject root in Host._objects.Where(go => go.transform.parent == null)) { Look(root); }
		foreach (string control in Host.Controls) { Console.WriteLine("GUI " + control); }
	}

	/// <summary>
	/// Prints an active GameObject and what it shows, then its children.
	/// </summary>
	private static void Look(GameObject go)
	{
		// An inactive object hides its whole subtree, even children that are active.
		if (!go.activeSelf) { return; }
		string text = PathOf(go);
		foreach (Component c in go._components)
		{
			if (c is UILabel label) { text += " label \"" + label.text + "\""; }
			if (c is UISprite sprite) { text += " sprite " + sprite.spriteName + " fill " + sprite.fillAmount.ToString("0.###"); }
			if (c is UITexture texture) { text += " texture " + (texture.mainTexture == null ? "none" : texture.mainTexture.name); }
			// Colour is printed only when it differs from white, which keeps plain widgets short.
			if (c is UIWidget widget && !widget.color.Equals(Color.white)) { text += " colour " + widget.color; }
			if (c is UIButton button) { text += button.isEnabled ? " button on" : " button off"; }
			if (c is Camera camera) { text += " camera rect " + camera.rect; }
		}
		// Position is printed only when it is not the origin.
		if (!go.transform.localPosition.Equals(Vector3.zero)) { text += " at " + go.transform.localPosition; }
		Console.WriteLine(text);
		foreach (Transform child in go.transform._children) { Look(child.gameObject); }
	}

	/// <summary>
	/// A null parent leaves the object at the root.
	/// </summary>
	private static GameObject Node(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent.transform; }
		return go;
	}

	/// <summary>
	/// Each component gets a GameObject of its own, named after it.
	/// </summary>
	private static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The button calls the named method on target through an EventDelegate.
	/// </summary>
	private static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method)
	{
		UIButton button = Add<UIButton>(name, parent);
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	/// <summary>
	/// Every tween lasts 0.25 seconds and calls method on target when it finishes.
	/// </summary>
	private static T Tween<T>(string name, GameObject parent, MonoBehaviour target, string method) where T : UITweener
	{
		T tween = Add<T>(name, parent);
		tween.duration = 0.25f;
		tween.onFinished.Add(new EventDelegate(target, method));
		return tween;
	}

	/// <summary>
	/// An inactive screen with a branded background.
	/// </summary>
	private static T Screen<T>(string name, GameObject parent) where T : ScreenBase
	{
		// The screen starts inactive, so it appears only when ShowScreen activates it.
		GameObject go = Node(name, parent);
		go.SetActive(false);
		// The ComponentBranding on the background is what ProjectScreenBase's branding step
		// colours.
		Add<UISprite>("Background", go).gameObject.AddComponent<ComponentBranding>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The game's scene: camera, achievement system, facades and managers, the flow's four screens
	/// and the sidebar layer.
	/// </summary>
	public static void BuildGame(int width, int height)
	{
		// UnityEngine.Screen is written out in full because the Screen method below shares the
		// name.
		UnityEngine.Screen.SetResolution(width, height, false);
		GameObject camera = Node("Main Camera", null);
		camera.AddComponent<Camera>();
		camera.AddComponent<ControllingCameraAspectScript>();
		Node("AchievementSystem", null).AddComponent<AchievementSystem>();
		GameObject services = Node("Services", null);
		services.AddComponent<LocalisationFacade>();
		services.AddComponent<TrackingFacade>();
		services.AddComponent<CharacterLoader>();
		services.AddComponent<DatabaseFacade>();
		services.AddComponent<SFXTriggerManager>();
		services.AddComponent<MusicFlowHandlerProject>();
		services.AddComponent<ManagerFight>();
		// FlowFacade searches this node's children for screens by name, so each flow screen is
		// placed under it.
		GameObject flow = Node("FlowFacade", null);

		TutorialScreen tutorial = Screen<TutorialScreen>("TutorialScreen", flow);
		Button("Next", tutorial.gameObject, tutorial, "OnNextPressed");

		SelectFighterScreen select = Screen<SelectFighterScreen>("SelectFighterScreen", flow);
		GameObject s = select.gameObject;
		select._buttonLeft = Button("Left", s, select, "OnLeftPressed");
		select._buttonRight = Button("Right", s, select, "OnRightPressed");
		Button("Back", s, select, "OnBackPressed");
		Button("Random", s, select, "OnRandomPressed");
		select._buttonFight = Button("Fight", s, select, "OnFightPressed");
		select._transitionTime = 0.3f;
		select._easeType = Easing.EaseType.EaseInOut;
		select._fighterPanelContainer = Add<UIWidget>("Carousel", s);
		// The five slots sit at x = -400, -200, 0, 200 and 400. Index 2 is the centre.
		select._fighterPanelPositions = new UIWidget[5];
		for (int i = 0; i < select._fighterPanelPositions.Length; i++)
		{
			select._fighterPanelPositions[i] = Add<UIWidget>("Position" + i, select._fighterPanelContainer.gameObject);
			select._fighterPanelPositions[i].transform.localPosition = new Vector3((i - 2) * 200, 0, 0);
		}
		// The panel template is an inactive root object, so Look skips it.
		GameObject prefab = Node("FighterPanelPrefab", null);
		prefab.SetActive(false);
		prefab.AddComponent<UIButton>();
		FighterPanel panel = prefab.AddComponent<FighterPanel>();
		panel._fighterTexture = Add<UITexture>("Texture", prefab);
		panel._fighterName = Add<UILabel>("Name", prefab);
		select._fighterPanelPrefab = prefab;
		// The three team slots each have a delete button, an empty-slot sprite and a fighter
		// texture.
		select._teamFighters = new TeamFighterPanel[3];
		for (int i = 0; i < select._teamFighters.Length; i++)
		{
			TeamFighterPanel slot = Add<TeamFighterPanel>("Team" + (i + 1), s);
			slot._fighterDelete = Button("Delete", slot.gameObject, slot, "OnDeletePressed");
			slot._fighterImage = Add<UISprite>("Empty", slot.gameObject);
			slot._fighterTexture = Add<UITexture>("Fighter", slot.gameObject);
			select._teamFighters[i] = slot;
		}

		ResultsScreen results = Screen<ResultsScreen>("ResultsScreen", flow);
		GameObject r = results.gameObject;
		results._titleLabel = Add<UILabel>("Title", r);
		results._titleShadowLabel = Add<UILabel>("TitleShadow", r);
		results._victoryTextLabel = Add<UILabel>("VictoryText", r);
		results._victoryValueLabel = Add<UILabel>("VictoryValue", r);
		results._studsCollectedValueLabel = Add<UILabel>("StudsCollectedValue", r);
		results._bonusValueLabel = Add<UILabel>("BonusValue", r);
		UILabel flawless = Add<UILabel>("Flawless", r);
		flawless.text = "FLAWLESS";
		results._flawlessLabel = flawless.gameObject;
		// Each of the four score studs has a scale tween that reports to onStudTweenDone.
		results._scoreStuds = new GameObject[4];
		for (int i = 0; i < results._scoreStuds.Length; i++)
		{
			results._scoreStuds[i] = Node("ScoreStud" + i, r);
			Tween<TweenScale>("Pop", results._scoreStuds[i], results, "onStudTweenDone");
		}
		results._studsValueLabel = Add<UILabel>("StudsValue", r);
		results._fillBar = Add<UISprite>("FillBar", r);
		results._nextButton = Button("Next", r, results, "OnNextPressed");
		results._retryButton = Button("Retry", r, results, "OnRetryPressed");
		Button("Unlocked", r, results, "OnNewUnlocked");
		results._achievementPanelRef = Node("AchievementPanel", r);
		results._achievementPanelRef.SetActive(false);
		results._achiRef = results._achievementPanelRef.AddComponent<AchievementPanel>();
		results._achiRef._titleLabel = Add<UILabel>("Title", results._achievementPanelRef);
		results._achiRef._studsLabel = Add<UILabel>("Studs", results._achievementPanelRef);
		Tween<TweenPosition>("SlideIn", results._achievementPanelRef, results, "onAchiTweenPosDone");
		// The fade-out tween starts disabled, while the slide-in tween stays enabled.
		Tween<TweenAlpha>("FadeOut", results._achievementPanelRef, results, "onAlphaTweenDone").enabled = false;
		results._unlockPanel = Node("UnlockPanel", r);
		results._unlockPanel.SetActive(false);
		results._unlockPanelTween = Tween<TweenPosition>("SlideIn", results._unlockPanel, results, "onUnlockTweenDone");
		results._unlockPanelButton = Button("OK", results._unlockPanel, results, "OnUnlockButton");
		results._unlockLabel = Add<UILabel>("Item", results._unlockPanel);
		results._unlockSprite = Add<UISprite>("ItemImage", results._unlockPanel);
		// The atlas is a root object outside the results screen.
		results._itemsAtlas = Add<UIAtlas>("ItemsAtlas", null);

		UnlockedScreen unlocked = Screen<UnlockedScreen>("UnlockedScreen", flow);
		unlocked._itemLabel = Add<UILabel>("Item", unlocked.gameObject);
		unlocked._itemImage = Add<UISprite>("ItemImage", unlocked.gameObject);
		Button("Next", unlocked.gameObject, unlocked, "OnNextPressed");
		// This is added after the four screens are its children, and its Awake reads the Flow
		// resource.
		flow.AddComponent<FlowFacade>();

		// The sidebar is a root object outside the flow, so it is shown here directly and
		// FollowLink never hides it.
		Screen<SidebarLayer>("SidebarLayer", null).ShowScreen();
	}

	/// <summary>
	/// The sign-in SDK's test screen with its on-screen log.
	/// </summary>
	public static void BuildLego()
	{
		GameObject go = Node("LEGOSDKTest", null);
		// The test screen's background is a blank 1024x768 texture named "background".
		go.AddComponent<LEGOSDKTest>().background = new Texture2D(1024, 768) { name = "background" };
		go.AddComponent<ScreenDebug>();
	}

	public static void BuildSocketIO(string url)
	{
		GameObject go = Node("SocketIOClientExample", null);
		go.AddComponent<SocketIOClientExample>();
		// The URL is set on the SocketIOConnection that the node carries once the example
		// component is added.
		go.GetComponent<SocketIOConnection>().url = url;
	}
}
