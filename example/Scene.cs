// The start. It does the engine's part and no more: it builds the scene as the engine would load it,
// wires the scripts' fields as the inspector would, hands the player's taps to the buttons, runs the
// frames and prints the screen whenever what it shows changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Builds a tree of GameObjects under a canvas and fills the public fields of GameManagerScript,
/// SoundManagerScript and HowToPlayManager with its parts. It then turns each input line into at
/// most one call, either on the tutorial or on a Drag button. After each line it steps DOTween in
/// sixtieths of a second until no tween plays, and after each frame it writes the visible texts,
/// but only when they differ from the last print. The constructor must run before input, which
/// reads GameManagerScript.instance and HowToPlayManager.instance through the objects it adds, and
/// Main feeds input from standard input until the input ends.
/// </summary>
public class Scene
{
	/// <summary>
	/// Receives both the echoed input lines and every printed screen, in the order they happen.
	/// </summary>
	readonly TextWriter output;
	readonly GameObject canvas;
	/// <summary>
	/// Kept so that input can check whether the how-to-play tap can reach this button.
	/// </summary>
	readonly GameObject howToPlayButton;
	/// <summary>
	/// Holds the Drag buttons in creation order, numbers and operators alternating, and "press"
	/// searches this list by label.
	/// </summary>
	readonly List<Drag> buttons = new List<Drag>();
	/// <summary>
	/// Starts as null, so the first call to show always prints.
	/// </summary>
	string lastScreen;

	public Scene(TextWriter output)
	{
		this.output = output;
		canvas = new GameObject("Canvas");

		// The stub's AddComponent runs Awake at once, so each script's static instance is set
		// here, and the first object of each kind keeps it.
		GameManagerScript game = new GameObject("GameManager").AddComponent<GameManagerScript>();
		new GameObject("ThemeManager").AddComponent<ThemeManagerScript>();
		new GameObject("TweenAnimations").AddComponent<TweenAnimations>();
		SoundManagerScript sound = new GameObject("SoundManager").AddComponent<SoundManagerScript>();
		sound.dragSound = add(sound.transform, "DragSound", typeof(AudioSource)).GetComponent<AudioSource>();
		HowToPlayManager tutorial = new GameObject("HowToPlayManager").AddComponent<HowToPlayManager>();

		game.homePanel = add(canvas.transform, "HomePanel", typeof(CanvasGroup));
		howToPlayButton = add(game.homePanel.transform, "HowToPlayButton");
		text(howToPlayButton.transform, "HowToPlayLabel", "How to play");

		game.gamePanel = add(canvas.transform, "GamePanel", typeof(CanvasGroup));
		// The game panel starts hidden, so only the home panel and its button are on screen at
		// first.
		game.gamePanel.SetActive(false);
		Transform panel = game.gamePanel.transform;
		game.staticExpactedAnswer = text(panel, "StaticExpactedAnswer", "").transform;
		game.equationAnswer = text(panel, "EquationAnswer", "").gameObject;
		// The number buttons sit one level deeper, under Numbers, which is why tests read them
		// through numbersHolder.GetChild(0).
		game.numbersHolder = add(panel, "NumbersHolder", typeof(CanvasGroup)).transform;
		Transform numbers = add(game.numbersHolder, "Numbers").transform;
		// A Transform type in the list becomes the object's transform, so
		// GetComponent<RectTransform> finds it on the next line.
		game.opertorsHolder = add(panel, "OpertorsHolder", typeof(RectTransform), typeof(CanvasGroup)).transform;
		game.opertorsHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 300);
		game.opertorsHolder.localPosition = new Vector3(0, -700, 0);
		// Each pass adds one number button with an empty label and one operator, so i from 0 to 3
		// gives "+", "-", "*" and "/".
		for (int i = 0; i < 4; i++)
		{
			button(numbers, "Number", "NumberLabel", "");
			button(game.opertorsHolder, "Operator", "OperatorLabel", "+-*/".Substring(i, 1));
		}
		game.hintBox = add(panel, "HintBox").transform;
		// The hint box starts with one child, and the tests expect it to have none once the
		// tutorial starts.
		text(game.hintBox, "Hint", "a hint from an earlier game");
		game.timerText = text(add(panel, "TimerBox").transform, "TimerText", "00:00");
		game.quitButton = add(panel, "QuitButton");
		game.skipButton = add(panel, "SkipButton");
		game.solutionButton = add(panel, "SolutionButton");
		game.hintButton = add(panel, "HintButton");
		game.moreButton = add(panel, "MoreButton");

		tutorial.textParent = add(panel, "TextParent", typeof(CanvasGroup)).transform;
		text(tutorial.textParent, "TextLine1", "");
		text(tutorial.textParent, "TextLine2", "");
		tutorial.fullScreenButton = add(panel, "FullScreenButton");
		tutorial.nowMake = text(panel, "NowMake", "Now make").gameObject;
		tutorial.usingAll = add(panel, "UsingAll", typeof(Text), typeof(CanvasGroup));
		tutorial.usingAll.GetComponent<Text>().text = "using all <color=#FFFFFF>4 numbers</color>";
		tutorial.attachText = text(panel, "AttachText", "Numbers pressed one after another attach").gameObject;
		// These four start inactive, so list skips them and reachable rejects the full-screen
		// button until something activates them.
		foreach (GameObject hidden in new[] { tutorial.fullScreenButton, tutorial.nowMake, tutorial.usingAll, tutorial.attachText })
		{
			hidden.SetActive(false);
		}

		game.overlayPanel = add(canvas.transform, "OverlayPanel", typeof(RectTransform), typeof(Image));
		game.overlayPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
		game.overlayPanel.SetActive(false);
		// The text colour's alpha is 0 here, so list leaves the overlay text out even after the
		// panel is shown.
		text(game.overlayPanel.transform, "OverlayText", "").color.a = 0;

		// Prints the opening home screen before any input.
		show();
	}

	static GameObject add(Transform parent, string name, params Type[] components)
	{
		GameObject obj = new GameObject(name, components);
		obj.transform.SetParent(parent);
		return obj;
	}

	static Text text(Transform parent, string name, string value)
	{
		Text text = add(parent, name, typeof(Text)).GetComponent<Text>();
		text.text = value;
		return text;
	}

	void button(Transform parent, string name, string labelName, string label)
	{
		// The Drag object itself has no Text, so GetComponentInChildren<Text> on it finds this
		// label child.
		GameObject obj = add(parent, name, typeof(Drag));
		text(obj.transform, labelName, label);
		buttons.Add(obj.GetComponent<Drag>());
	}

	// As in the engine, a tap reaches only an active object under no CanvasGroup that blocks raycasts.
	static bool reachable(GameObject obj)
	{
		// Walks from the object itself up to the root, and any CanvasGroup on that path with
		// blocksRaycasts off stops the tap.
		for (Transform t = obj.transform; t != null; t = t.parent)
		{
			CanvasGroup group = t.GetComponent<CanvasGroup>();
			if (group != null && !group.blocksRaycasts) return false;
		}
		// activeInHierarchy also rejects an object whose parent has been deactivated.
		return obj.activeInHierarchy;
	}

	// One line of the player's: howtoplay, tap, or press X. Then frames run until nothing plays.
	public void input(string line)
	{
		output.WriteLine("> " + line);
		// With a limit of 2, "press 1" splits into "press" and "1", and a blank line gives one
		// empty word that matches no command but still runs frames.
		string[] words = line.Trim().Split(' ', 2);
		if (words[0] == "howtoplay" && reachable(howToPlayButton))
		{
			HowToPlayManager.instance.howToPlayStart(GameManagerScript.instance.homePanel.transform);
		}
		else if (words[0] == "tap" && reachable(HowToPlayManager.instance.fullScreenButton))
		{
			HowToPlayManager.instance.fullScreenButtonClicked();
		}
		else if (words[0] == "press" && words.Length == 2)
		{
			// Picks the first reachable button whose label equals the pressed text; if none
			// matches, pressed is null and the press does nothing.
			Drag pressed = buttons.Find(b => b.GetComponentInChildren<Text>().text == words[1] && reachable(b.gameObject));
			pressed?.initializeKeyboardButtonClick();
		}
		bool playing;
		// The loop always runs at least one frame, so changes made with no tween still print; a
		// 0.3 second tween takes about 18 frames.
		do
		{
			// Tweens started during a frame are counted in the result, so the loop keeps going
			// until they finish too.
			playing = DOTween.Update(1f / 60f);
			show();
		} while (playing);
	}

	void show()
	{
		StringBuilder builder = new StringBuilder();
		list(canvas.transform, 1f, builder);
		// This button has no text of its own, so its state is printed on a separate line.
		builder.AppendLine("full-screen button: " + (HowToPlayManager.instance.fullScreenButton.activeInHierarchy ? "up" : "down"));
		string screen = builder.ToString();
		// Moves and scales are not listed, so frames that only move objects print nothing.
		if (screen != lastScreen)
		{
			lastScreen = screen;
			output.Write("--- screen ---\n" + screen);
		}
	}

	// Each active, non-empty Text whose alpha, times every CanvasGroup alpha above it, is above 0.
	static void list(Transform t, float alpha, StringBuilder screen)
	{
		// Checks activeSelf only, since the recursion never reaches the children of an inactive
		// object.
		if (!t.gameObject.activeSelf) return;
		CanvasGroup group = t.GetComponent<CanvasGroup>();
		// Alphas multiply down the tree: a 0.5 group inside a 0.5 group gives 0.25, and a zero
		// anywhere on the path hides the text.
		alpha *= group == null ? 1f : group.alpha;
		Text text = t.GetComponent<Text>();
		// Empty texts, such as the unset number labels, are never listed.
		if (text != null && text.text != "" && text.color.a * alpha > 0f)
		{
			screen.AppendLine("  " + t.name + ": " + text.text);
		}
		foreach (Transform child in t)
		{
			list(child, alpha, screen);
		}
	}

	public static void Main()
	{
		Scene scene = new Scene(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			scene.input(line);
		}
	}
}
