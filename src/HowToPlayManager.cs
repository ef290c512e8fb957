/*
 * Runs a tap-through tutorial on the game panel, steered through the GameManagerScript singleton
 * and themed with ThemeManagerScript colours. howToPlayStart resets flags and layout, fills the
 * four number buttons from firstQuestionList and plays firstAnim. Each startX method builds its
 * stage's Sequence. Its OnComplete stores the next startX in runAnimation, so stages run in a
 * fixed order from first to seventh, and fullScreenButtonClicked invokes whatever is stored.
 * Several stages raise the overlay panel to cover the screen and swap content in a callback before
 * sliding it away. seventhAnim returns to the home panel, and startSevethAnim clears the howToPlay
 * flag.
 */
using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;

public class HowToPlayManager : MonoBehaviour
{
    /// <summary>
    /// Singleton slot; Awake only fills it when empty, so a second instance leaves the first one in
    /// place.
    /// </summary>
    public static HowToPlayManager instance;

    /// <summary>
    /// Child 0 and child 1 of this transform must carry Text components (a two-line caption), and
    /// the object itself needs a CanvasGroup for fading.
    /// </summary>
    public Transform textParent;
    public GameObject fullScreenButton;
    public GameObject nowMake;
    /// <summary>
    /// Needs both a Text (its rich-text colour tag is rewritten) and a CanvasGroup (faded by
    /// thirdAnim and forthAnim).
    /// </summary>
    public GameObject usingAll;
    public GameObject attachText;

    /// <summary>
    /// createHowToPlayQuestion reads exactly four entries, so this array and nextQuestionList need
    /// at least four.
    /// </summary>
    private int[] firstQuestionList = {1, 2, 3, 4};
    /// <summary>
    /// Target value shown in staticExpactedAnswer. It is 10 for the first question and is switched
    /// to nextQuestionAnswer inside fifthAnim.
    /// </summary>
    public int currentQuestionAnswer;
    private int nextQuestionAnswer = 100;
    private int[] nextQuestionList = {1, 4, 5, 9};

	delegate void NextAnim();
	/// <summary>
	/// Next stage to run on a tap. It stays null until firstAnim completes, so nothing happens
	/// before that.
	/// </summary>
	NextAnim runAnimation;

	void Awake()
	{
		if(instance==null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Stage methods hide fullScreenButton as they start, so one tap starts one stage while the
	/// button is still visible.
	/// </summary>
	public void fullScreenButtonClicked()
	{
		if(runAnimation!=null)
		{
			runAnimation();
		}
	}


	// we start the whole sequence
	public void howToPlayStart(Transform fromPanel)	
	{
		currentQuestionAnswer = 10;
		// Hidden so nothing can be tapped until firstAnim finishes and its OnComplete re-shows the
		// full-screen button.
		GameManagerScript.instance.quitButton.SetActive(false);
		fullScreenButton.SetActive(false);

		// set the flags
		GameManagerScript.instance.howToPlay = true;
		GameManagerScript.instance.hintUsed = false;
		GameManagerScript.instance.isGiveUp = false;

		// make game object inactive
		GameManagerScript.instance.skipButton.SetActive(false);
		GameManagerScript.instance.solutionButton.SetActive(false);
		GameManagerScript.instance.hintButton.SetActive(false);
		GameManagerScript.instance.moreButton.SetActive(false);
		GameManagerScript.instance.timerText.transform.parent.gameObject.SetActive(false);
		// fifthAnim and seventhAnim tween this text to the number colour and then set it back, so
		// every run starts from the operator colour.
		GameManagerScript.instance.equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];

		// Same reset as in the fifthAnim and seventhAnim callbacks, so a restart begins from the
		// centred, unscaled layout.
		GameManagerScript.instance.staticAnswerAnimationDone = false;
		GameManagerScript.instance.staticExpactedAnswer.localPosition = new Vector3(0,-350,0);
		GameManagerScript.instance.staticExpactedAnswer.localScale = new Vector3(1,1,1);
		GameManagerScript.instance.hintBox.gameObject.SetActive(true);

		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		// forthAnim faded this CanvasGroup to 0; it must be opaque again before thirdAnim's From
		// fade uses it.
		usingAll.GetComponent<CanvasGroup>().alpha = 1;

		textParent.GetComponent<CanvasGroup>().alpha = 1;
		textParent.localPosition = new Vector3(0,0,0);	// thirdAnim leaves the text raised
		// A zero-duration fade brings nowMake back to full alpha after forthAnim faded it out.
		nowMake.GetComponent<Text>().DOFade(1,0f);

		// Destroy is deferred to the end of the frame, and the loop only iterates the children, so
		// removing them here is fine.
		foreach (Transform child in GameManagerScript.instance.hintBox.transform) {
			Destroy(child.gameObject);
		}

		// create question from defined array
		createHowToPlayQuestion(firstQuestionList);

		textParent.gameObject.SetActive(true);
		// Caption for stage one; secondAnim rewrites these same two children.
		Text txt = textParent.GetChild(0).GetComponent<Text>();
		Text txt1 = textParent.GetChild(1).GetComponent<Text>();
		txt.text = "You will be given";
		txt1.text = "4 Numbers";
		txt1.color = ThemeManagerScript.instance.currentTheme["ButtonNumber"];

		// start animation
		Sequence anim = firstAnim(fromPanel);

		// wait to step to 2nd animation
		anim.OnComplete(delegate {
			// Stored only on completion, so a tap cannot jump ahead mid-animation.
			runAnimation = startScoendAnim;	// run 2nd animation when tap on full screen button
			fullScreenButton.SetActive(true);

		});


	}



	/// <summary>
	/// Writes list[0..3] into the first four children of numbersHolder's first child, renaming each
	/// "Number_&lt;value&gt;" and setting its text. For example, nextQuestionList yields Number_1,
	/// Number_4, Number_5 and Number_9. A list shorter than four throws IndexOutOfRangeException.
	/// </summary>
	public void createHowToPlayQuestion(int[] list)
	{
		for (int q=0; q<4; q++)
		{
			Transform button = GameManagerScript.instance.numbersHolder.GetChild(0).GetChild(q);
			button.name = "Number_"+list[q];
			Text text = button.GetComponentInChildren<Text>();
			text.text = ""+list[q];
		}

		// Cleared so the target only appears when thirdAnim or fifthAnim writes
		// currentQuestionAnswer.
		GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text = string.Empty;
	}


	// animation
	public Sequence firstAnim(Transform fromPanel)	
	{
		//show overlay
		Sequence anim = DOTween.Sequence();

		// Operators stay invisible through stage one; secondAnim fades them in.
		GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().alpha = 0;
		GameManagerScript.instance.overlayPanel.SetActive(true);
		GameManagerScript.instance.overlayPanel.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];

		// Overlay starts one rect height below centre, slides to 0, then on to +height, so it
		// wipes bottom to top. With a height of 1920 the y values are -1920, 0 and 1920.
		GameManagerScript.instance.overlayPanel.transform.localPosition = new Vector2(0,-GameManagerScript.instance.overlayPanel.GetComponent<RectTransform>().rect.height);
		GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().text = "Let's Start";

		anim.Append(GameManagerScript.instance.overlayPanel.transform.DOLocalMoveY(0,0.3f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().DOFade(1,0.15f));
		// Runs while the overlay covers the screen, so the swap from the home panel to the game
		// panel is not seen.
		anim.AppendCallback(delegate {
			fromPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
			fromPanel.gameObject.SetActive(false);	// hide home panel

			GameManagerScript.instance.numbersHolder.GetComponent<CanvasGroup>().blocksRaycasts = false;	// disable number holder so we cold click on overlay panel
			GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().blocksRaycasts = false;	// disable operator holder so we cold click on overlay panel

			GameManagerScript.instance.gamePanel.SetActive(true);	// show game panel
		});
		// Holds the "Let's Start" text on screen before it fades.
		anim.AppendInterval(0.6f);

		anim.Append(GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().DOFade(0,0.15f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.DOLocalMoveY(GameManagerScript.instance.overlayPanel.GetComponent<RectTransform>().rect.height,0.3f));
		anim.AppendCallback(delegate {
			GameManagerScript.instance.overlayPanel.gameObject.SetActive(false);

		});


		// bounce the numbers
		Transform holderObject = GameManagerScript.instance.numbersHolder.GetChild(0);
		// All four bounces are joined at time 0 but delayed 0, 0.1, 0.2 and 0.3 seconds, giving a
		// left-to-right stagger.
		Sequence bounceAnim = DOTween.Sequence();
		for(int m=0;m<4;m++)
		{
			// cool effect
			bounceAnim.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers(holderObject.GetChild(m)).SetDelay(m*0.1f));
		}
		anim.Append(bounceAnim);




		// From() makes the caption start 200 below its current y and rise back to it. The position
		// is read at build time, which is why howToPlayStart resets it to 0 first.
		anim.Join(textParent.DOLocalMoveY(textParent.localPosition.y - 200, 0.5f).From().SetEase(Ease.OutBack));
		// Fades in from 0 to the alpha of 1 set in howToPlayStart.
		anim.Join(textParent.GetComponent<CanvasGroup>().DOFade(0, 0.5f).From());

		return anim;
	}



	public void startScoendAnim()
	{
		// No Play call; the sequence starts through DOTween's autoplay, like every stage here.
		Sequence anim = secondAnim();

		// wait to step to 3rd animation
		anim.OnComplete(delegate {
			runAnimation = startThirdAnim;	// run 3rd animation when tap on full screen button
			fullScreenButton.SetActive(true);

		});
	}


	public Sequence secondAnim()	// show the operators
	{
		fullScreenButton.SetActive(false);
		Sequence anim = DOTween.Sequence();

		// Numbers fade out while the caption drops 200 and fades, all over the same 0.5 seconds.
		anim.Append(GameManagerScript.instance.numbersHolder.GetComponent<CanvasGroup>().DOFade(0,0.5f));
		anim.Join(textParent.DOLocalMoveY(textParent.localPosition.y - 200, 0.5f).SetEase(Ease.InBack));

		anim.Join(textParent.GetComponent<CanvasGroup>().DOFade(0, 0.5f));

		anim.AppendCallback(delegate {
			// Parked at -200 so the tween at the end of this sequence raises it back to 0 with the
			// new words.
			textParent.localPosition = new Vector3(0,-200,0);
			Text txt = textParent.GetChild(0).GetComponent<Text>();
			Text txt1 = textParent.GetChild(1).GetComponent<Text>();
			txt.text = "You will have these";
			txt1.text = "Operators";
			txt1.color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
		});

		anim.AppendInterval(0.4f);
		// From() with the build-time y: operators start one rect height lower and slide up to
		// their resting place.
		anim.Append(GameManagerScript.instance.opertorsHolder.DOLocalMoveY(GameManagerScript.instance.opertorsHolder.localPosition.y - GameManagerScript.instance.opertorsHolder.GetComponent<RectTransform>().rect.height, 0.5f).From().SetEase(Ease.OutCubic));
		// Brings the operators from the 0 alpha set in firstAnim to 1.
		anim.Join(GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().DOFade(1,0.2f));
		anim.Join(textParent.DOLocalMoveY(0, 0.5f).SetEase(Ease.OutBack));

		anim.Join(textParent.GetComponent<CanvasGroup>().DOFade(1, 0.5f));

		return anim;
	}




	public void startThirdAnim()
	{
		Sequence anim = thirdAnim();

		// wait to step to 4th animation
		anim.OnComplete(delegate {
			runAnimation = startForthAnim;	// run 4th animation when tap on full screen button
			fullScreenButton.SetActive(true);

		});
	}

	public Sequence thirdAnim()
	{
		fullScreenButton.SetActive(false);
		Sequence anim = DOTween.Sequence();

		// The operators slide down one rect height here, and the last tween of this sequence moves
		// them back. That tween reads localPosition when it is built, at the same point, so it
		// targets the original y.
		anim.Join(GameManagerScript.instance.opertorsHolder.DOLocalMoveY(GameManagerScript.instance.opertorsHolder.localPosition.y - GameManagerScript.instance.opertorsHolder.GetComponent<RectTransform>().rect.height, 0.5f).SetEase(Ease.InCubic));
		anim.Join(GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().DOFade(0,0.5f));
		// Caption rises 275 from 0 and fades. It is left there, which is the raise howToPlayStart
		// undoes.
		anim.Join(textParent.DOLocalMoveY(textParent.localPosition.y + 275, 0.5f).SetEase(Ease.InBack));

		anim.Join(textParent.GetComponent<CanvasGroup>().DOFade(0, 0.5f));

		anim.AppendInterval(0.4f);

		anim.AppendCallback(delegate {
			
			// Shows the target (10 on the first question) only now, inside the callback after the
			// interval.
			GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text = currentQuestionAnswer.ToString();
			nowMake.SetActive(true);
			usingAll.SetActive(true);
			// Recolours the hex value in usingAll's rich-text tag to the operator colour through
			// changeTextColor.
			usingAll.GetComponent<Text>().text = changeTextColor(ThemeManagerScript.instance.currentTheme["ButtonOprator"], usingAll.GetComponent<Text>().text);

		});
		anim.Append( TweenAnimations.instance.DefaultBounceEffectForNumbers(GameManagerScript.instance.staticExpactedAnswer));

		// nowMake fades in from 0 while the target bounces.
		anim.Join(nowMake.GetComponent<Text>().DOFade(0,0.8f).From());
		anim.AppendInterval(0.04f);
		// usingAll fades in from 0 after a 0.04 second gap.
		anim.Append(usingAll.GetComponent<CanvasGroup>().DOFade(0,0.4f).From());

		// bounce the numbers
		Transform holderObject = GameManagerScript.instance.numbersHolder.GetChild(0);
		Sequence bounceAnim = DOTween.Sequence();
		for(int m=0;m<4;m++)
		{
			// cool effect
			bounceAnim.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers(holderObject.GetChild(m)).SetDelay(m*0.1f));
		}
		anim.Append(bounceAnim);
		// Numbers and operators return together with the staggered bounce. The operator move
		// targets the y read here, before the slide-down earlier in this sequence has played.
		anim.Join(GameManagerScript.instance.numbersHolder.GetComponent<CanvasGroup>().DOFade(1,0.2f));
		anim.Join(GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().DOFade(1,0.2f));
		anim.Join(GameManagerScript.instance.opertorsHolder.DOLocalMoveY(GameManagerScript.instance.opertorsHolder.localPosition.y, 0.5f).SetEase(Ease.OutCubic));
		return anim;
	}


	public void startForthAnim()
	{
		Sequence anim = forthAnim();

		// wait to step to 5th animation
		anim.OnComplete(delegate {
			// The prompts are hidden, and the full-screen button is not shown again at this stage.
			// Input goes to the number and operator holders while runAnimation waits at the fifth
			// stage.
			nowMake.SetActive(false);
			usingAll.SetActive(false);

			GameManagerScript.instance.numbersHolder.GetComponent<CanvasGroup>().blocksRaycasts = true;	// enable numberholder
			GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().blocksRaycasts = true;	// enable operatorsholder


			runAnimation = startFifthAnim;	// run 5th animation when tap on full screen button
			// Cleared at the end of the fourth stage, with gameDone cleared once more after the
			// fifth stage's overlay leaves.
			GameManagerScript.instance.gameDone = false;
		});
	}

	public Sequence forthAnim()	// make the text transparent
	{
		// Both fades are joined at time 0, so they run in parallel for 0.4 seconds.
		Sequence anim = DOTween.Sequence();

		fullScreenButton.SetActive(false);
		anim.Join(nowMake.GetComponent<Text>().DOFade(0f,0.4f));
		anim.Join( usingAll.GetComponent<CanvasGroup>().DOFade(0f,0.4f));
		return anim;
	}



	public void startFifthAnim()
	{
		Sequence anim = fifthAnim();

		// wait to step to 6th animation
		anim.OnComplete(delegate {
			runAnimation = startSixthAnim;	// run 6th animation when tap on full screen button
			fullScreenButton.SetActive(true);

			GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts= true;

		});
	}


	public Sequence fifthAnim()	// congrates screen and then user to select the last missing button
	{
		// Blocks input to the game panel while the overlay plays; startFifthAnim turns it back on.
		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts= false;

		GameManagerScript.instance.overlayPanel.SetActive(true);
		GameManagerScript.instance.overlayPanel.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["ButtonNumber"];

		GameManagerScript.instance.overlayPanel.transform.localPosition = new Vector2(0,-GameManagerScript.instance.overlayPanel.GetComponent<RectTransform>().rect.height);

		GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().text = "Awe-sum!";

		Sequence anim = DOTween.Sequence();

		// The answer text turns to the number colour before the overlay rises over it.
		anim.Append(GameManagerScript.instance.equationAnswer.GetComponent<Text>().DOColor(ThemeManagerScript.instance.currentTheme["ButtonNumber"],0.4f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.DOLocalMoveY(0,0.3f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().DOFade(1,0.15f));
		// Hidden behind the overlay: the board is reset, the second question (nextQuestionList) is
		// loaded and the target becomes nextQuestionAnswer.
		anim.AppendCallback(delegate {

			GameManagerScript.instance.hideButtonWhenGiveUp();
			GameManagerScript.instance.equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
			GameManagerScript.instance.equationAnswer.GetComponent<Text>().text=string.Empty;
			GameManagerScript.instance.staticAnswerAnimationDone = false;
			GameManagerScript.instance.staticExpactedAnswer.localPosition = new Vector3(0,-350,0);
			GameManagerScript.instance.staticExpactedAnswer.localScale = new Vector3(1,1,1);

			createHowToPlayQuestion(nextQuestionList);
			currentQuestionAnswer = nextQuestionAnswer;

		});
		anim.AppendInterval(0.6f);

		anim.Append(GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().DOFade(0,0.15f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.DOLocalMoveY(GameManagerScript.instance.overlayPanel.GetComponent<RectTransform>().rect.height,0.3f));
		anim.AppendCallback(delegate {
			// The new target appears only after the overlay has slid away.
			GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text = currentQuestionAnswer.ToString();
			GameManagerScript.instance.overlayPanel.gameObject.SetActive(false);
			GameManagerScript.instance.gameDone = false;
		});

		anim.Append( TweenAnimations.instance.DefaultBounceEffectForNumbers(GameManagerScript.instance.staticExpactedAnswer));
		anim.AppendInterval(0.4f);


	

		anim.AppendCallback(delegate {
			// sound Effect
			SoundManagerScript.instance.playDragSound();
			// Acts on child 3 and then, in the next callback, on child 0; with nextQuestionList
			// these are the 9 and the 1 buttons. Each is preceded by the drag sound.
			GameManagerScript.instance.numbersHolder.GetChild(0).GetChild(3).GetComponent<Drag>().initializeKeyboardButtonClick();

			TweenAnimations.instance.staticAnswerCenterToLeft();
			// Set straight after staticAnswerCenterToLeft is called in the same callback.
			GameManagerScript.instance.staticAnswerAnimationDone = true;

		});
		anim.AppendInterval(0.4f);


		anim.AppendCallback(delegate {
			// sound Effect
			SoundManagerScript.instance.playDragSound();
			GameManagerScript.instance.numbersHolder.GetChild(0).GetChild(0).GetComponent<Drag>().initializeKeyboardButtonClick();
		});
		anim.AppendInterval(0.5f);



		// Numbers vanish and operators drop to 0.05 alpha so attachText stands out.
		anim.Append(GameManagerScript.instance.numbersHolder.GetComponent<CanvasGroup>().DOFade(0,0.2f));
		anim.Join(GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().DOFade(0.05f,0.2f));

		anim.AppendCallback(delegate {
			attachText.SetActive(true);
		});

		// From() with y+200: the text starts 200 above and drops into place while fading in from
		// 0.
		anim.Append(attachText.transform.DOLocalMoveY(attachText.transform.localPosition.y + 200, 0.5f).From().SetEase(Ease.OutBack));
		anim.Join(attachText.GetComponent<Text>().DOFade(0, 0.5f).From());

		return anim;

	}


	public void startSixthAnim()
	{
		Sequence anim = sixthAnim();

		// wait to step to 7th animation
		anim.OnComplete(delegate {
			GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts= true;

			// sixthAnim moved attachText down 200; adding it back restores the position
			// fifthAnim's From tween reads on a later run.
			attachText.transform.localPosition += new Vector3(0,200,0);
			attachText.SetActive(false);
			// Restores full alpha, which sixthAnim faded to 0, for the next From fade.
			attachText.GetComponent<Text>().DOFade(1,0);
			runAnimation = startSevethAnim;	// run 7th animation when tap on full screen button
		});
	}


	public Sequence sixthAnim()
	{
		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts= false;
		fullScreenButton.SetActive(false);
		Sequence anim = DOTween.Sequence();

		// Text drops 200 and fades out, then numbers (0.02 seconds) and operators (0.2 seconds)
		// return to full alpha.
		anim.Append(attachText.transform.DOLocalMoveY(attachText.transform.localPosition.y - 200, 0.5f).SetEase(Ease.InBack));
		anim.Join(attachText.GetComponent<Text>().DOFade(0, 0.5f));
		anim.Append(GameManagerScript.instance.numbersHolder.GetComponent<CanvasGroup>().DOFade(1,0.02f));
		anim.Join(GameManagerScript.instance.opertorsHolder.GetComponent<CanvasGroup>().DOFade(1,0.2f));

		return anim;
	}



	public void startSevethAnim()
	{
		Sequence anim = seventhAnim();

		// end the how to play when the last animation is done
		anim.OnComplete(delegate {
			GameManagerScript.instance.howToPlay = false;
		});
	}


	public Sequence seventhAnim()	// final screen and then back to home panel
	{
		// Same overlay sequence as fifthAnim, but the covered callback swaps the game panel for
		// the home panel.
		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts= false;

		GameManagerScript.instance.overlayPanel.SetActive(true);
		GameManagerScript.instance.overlayPanel.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];

		GameManagerScript.instance.overlayPanel.transform.localPosition = new Vector2(0,-GameManagerScript.instance.overlayPanel.GetComponent<RectTransform>().rect.height);

		GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().text = "Let’s play!";

		Sequence anim = DOTween.Sequence();

		anim.Append(GameManagerScript.instance.equationAnswer.GetComponent<Text>().DOColor(ThemeManagerScript.instance.currentTheme["ButtonNumber"],0.4f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.DOLocalMoveY(0,0.3f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().DOFade(1,0.15f));
		anim.AppendCallback(delegate {

			GameManagerScript.instance.hideButtonWhenGiveUp();
			GameManagerScript.instance.equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
			GameManagerScript.instance.equationAnswer.GetComponent<Text>().text=string.Empty;
			GameManagerScript.instance.staticAnswerAnimationDone = false;
			GameManagerScript.instance.staticExpactedAnswer.localPosition = new Vector3(0,-350,0);
			GameManagerScript.instance.staticExpactedAnswer.localScale = new Vector3(1,1,1);

			GameManagerScript.instance.gamePanel.SetActive(false); // hide game panel
			GameManagerScript.instance.homePanel.SetActive(true);	// show home panel
			GameManagerScript.instance.homePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;


		});
		anim.AppendInterval(0.6f);

		anim.Append(GameManagerScript.instance.overlayPanel.transform.GetChild(0).GetComponent<Text>().DOFade(0,0.15f));
		anim.Append(GameManagerScript.instance.overlayPanel.transform.DOLocalMoveY(GameManagerScript.instance.overlayPanel.GetComponent<RectTransform>().rect.height,0.3f));
		anim.AppendCallback(delegate {
			GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text = currentQuestionAnswer.ToString();
			GameManagerScript.instance.overlayPanel.gameObject.SetActive(false);

			// Only the presence of this key is written, with value 0, and only the first time.
			if(!PlayerPrefs.HasKey("HTP_Done"))
			{
				PlayerPrefs.SetInt("HTP_Done",0);
			}
		});

		return anim;

	}


	/// <summary>
	/// Replaces the text between the first "=#" and the first "&gt;" with the colour as six hex
	/// digits, everywhere that text occurs. For example, "&lt;color=#FFFFFF&gt;all&lt;/color&gt;"
	/// with pure red becomes "&lt;color=#FF0000&gt;all&lt;/color&gt;". With no "=#" the start
	/// becomes 1, and if "&gt;" comes before the start, Substring throws.
	/// </summary>
	public string changeTextColor(Color c,string text)
	{
		print(text);
		// Color32 gives 0–255 channels, so "X2" yields exactly two hex digits each; alpha is not
		// written.
		Color32 color = c;
		int startIndex = text.IndexOf("=#") + "=#".Length;
		int endIndex = text.IndexOf(">");
		string toBeReplaced = text.Substring(startIndex, endIndex - startIndex);

		string newContent = color.r.ToString("X2")+color.g.ToString("X2")+color.b.ToString("X2");
		text = text.Replace(toBeReplaced,newContent);
		print(text);

		return text;
	}
}
