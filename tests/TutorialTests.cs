/*
 * Drives the scene with text commands, as a player would, and checks the tutorial's state
 * afterwards. The constructor clears every static instance and deletes the PlayerPrefs file before
 * it builds a new Scene, so each test starts on the home panel with no saved progress. play feeds
 * lines to Scene.input, which runs each line's tweens to the end, so the assertions see settled
 * values. screen returns the last printed screen, and numbers reads the four number labels in
 * order.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the scripts' static instances and the tween clock, so they stay in one class,
// which xunit runs one test at a time.
public class TutorialTests
{
	/// <summary>
	/// Collects everything the scene writes, so tests can search either the last screen or the
	/// whole history.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly Scene scene;

	// A fresh scene for each test, as after the engine unloads one, and no PlayerPrefs file.
	public TutorialTests()
	{
		// Awake sets an instance only while it is null, so without these resets the new scene's
		// scripts would leave the previous test's objects in place.
		GameManagerScript.instance = null;
		ThemeManagerScript.instance = null;
		TweenAnimations.instance = null;
		SoundManagerScript.instance = null;
		HowToPlayManager.instance = null;
		// File.Delete does nothing when the file is absent, so this also works on the first run.
		File.Delete("PlayerPrefs.txt");
		scene = new Scene(output);
	}

	static GameManagerScript game { get { return GameManagerScript.instance; } }
	static HowToPlayManager tutorial { get { return HowToPlayManager.instance; } }

	void play(params string[] lines)
	{
		foreach (string line in lines) scene.input(line);
	}

	/// <summary>
	/// The constructor always prints a screen, so the marker exists, and the result runs to the
	/// end, including the full-screen button line.
	/// </summary>
	string screen { get { string all = output.ToString(); return all.Substring(all.LastIndexOf("--- screen ---")); } }
	static string target { get { return game.staticExpactedAnswer.GetComponent<Text>().text; } }
	static string equation { get { return game.equationAnswer.GetComponent<Text>().text; } }

	static string numbers()
	{
		// Child 0 is the Numbers object that Scene puts under the holder.
		Transform holder = game.numbersHolder.GetChild(0);
		return string.Join(" ", Enumerable.Range(0, 4).Select(i => holder.GetChild(i).GetComponentInChildren<Text>().text));
	}

	/// <summary>
	/// Three taps after howtoplay, then 1+2+3+4, which makes 10, the target that the taps test
	/// expects.
	/// </summary>
	static readonly string[] firstExample = { "howtoplay", "tap", "tap", "tap", "press 1", "press +", "press 2", "press +", "press 3", "press +", "press 4" };

	[Fact]
	public void howToPlayShowsTheFourNumbers()
	{
		play("howtoplay");
		Assert.False(game.homePanel.activeSelf);
		Assert.True(game.gamePanel.activeSelf);
		Assert.Equal("1 2 3 4", numbers());
		Transform holder = game.numbersHolder.GetChild(0);
		Assert.Equal("Number_1 Number_2 Number_3 Number_4", string.Join(" ", Enumerable.Range(0, 4).Select(i => holder.GetChild(i).name)));
		Assert.Equal(0, game.hintBox.childCount);
		Assert.Contains("  TextLine1: You will be given\n  TextLine2: 4 Numbers\n", screen);
		Assert.True(tutorial.fullScreenButton.activeSelf);
	}

	[Fact]
	public void tapsShowTheOperatorsAndTheTargetThenUnlockTheButtons()
	{
		float operatorsY = game.opertorsHolder.localPosition.y;
		play("howtoplay", "tap", "tap", "tap");
		Assert.Equal(operatorsY, game.opertorsHolder.localPosition.y);
		Assert.Equal("10", target);
		// usingAll stays hidden until its fade-in, which starts after "Now make" shows
		Assert.DoesNotContain("UsingAll", output.ToString().Split("--- screen ---").First(s => s.Contains("NowMake")));
		// Converting to Color32 rounds each channel to 0..255, so each channel prints as two hex
		// digits in the expected tag.
		Color32 c = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
		Assert.Contains($"<color=#{c.r:X2}{c.g:X2}{c.b:X2}>", tutorial.usingAll.GetComponent<Text>().text);
		Assert.True(game.numbersHolder.GetComponent<CanvasGroup>().blocksRaycasts);
		Assert.True(game.opertorsHolder.GetComponent<CanvasGroup>().blocksRaycasts);
		Assert.False(game.gameDone);
	}

	[Fact]
	public void solvingTheFirstExampleShowsTheSecondAndHowNumbersAttach()
	{
		play(firstExample);
		Assert.Equal("1 4 5 9", numbers());
		Assert.Equal("100", target);
		Assert.Equal("91", equation);
		Assert.Contains("  AttachText: ", screen);
		Assert.True(tutorial.fullScreenButton.activeSelf);
	}

	[Fact]
	public void solvingTheSecondExampleEndsOnTheHomePanel()
	{
		play(firstExample);
		// If the equation still reads 91, these presses extend it to 91+4+5, which makes 100, the
		// second target.
		play("tap", "press +", "press 4", "press +", "press 5");
		Assert.True(game.homePanel.activeSelf);
		Assert.False(game.gamePanel.activeSelf);
		Assert.False(game.howToPlay);
		Assert.True(PlayerPrefs.HasKey("HTP_Done"));
		// started again, the intro text rises to where it rested the first time
		play("howtoplay");
		Assert.Equal(0f, tutorial.textParent.localPosition.y);
	}

	[Fact]
	public void lockedButtonsChangeNothing()
	{
		// Before the taps, both the press and the second howtoplay must be ignored, so the
		// equation stays empty and the home panel stays hidden.
		play("howtoplay", "press 1", "howtoplay");
		Assert.Equal("", equation);
		Assert.False(game.homePanel.activeSelf);
		play("tap", "tap", "tap", "tap");
		Assert.Equal("1 2 3 4", numbers());
		Assert.False(game.overlayPanel.activeSelf);
	}

	[Fact]
	public void unfinishedOrWrongEquationsDoNotMoveTheTutorialOn()
	{
		// "1+" makes DataTable.Compute throw, so it is no answer; "1+2" evaluates to 3, not 10.
		play("howtoplay", "tap", "tap", "tap", "press 1", "press +");
		Assert.False(game.gameDone);
		play("press 2");
		Assert.False(game.gameDone);
		Assert.Equal("1 2 3 4", numbers());
		Assert.Equal("10", target);
	}

	[Fact]
	public void changeTextColorSwapsTheTagsHexRunEverywhere()
	{
		// For red 1, green 200/255 and blue 0, the rounded bytes are 255, 200 and 0, which give
		// FFC800; it replaces FFFFFF both in the tag and in the text.
		Assert.Equal("<color=#FFC800>FFC800</color>", tutorial.changeTextColor(new Color(1f, 200f / 255f, 0f), "<color=#FFFFFF>FFFFFF</color>"));
	}
}
