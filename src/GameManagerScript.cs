/*
 * Holds references to the game screen's objects and the flags that other scripts read and set
 * through a static instance. Only the first Awake sets that instance. hideButtonWhenGiveUp
 * deactivates the skip, solution and hint buttons.
 */
using UnityEngine;

using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour
{
	public static GameManagerScript instance;

	public GameObject quitButton;
	public GameObject skipButton;
	public GameObject solutionButton;
	public GameObject hintButton;
	public GameObject moreButton;
	public GameObject gamePanel;
	public GameObject overlayPanel;
	public GameObject homePanel;
	public GameObject equationAnswer;
	public Text timerText;
	public Transform staticExpactedAnswer;
	public Transform hintBox;
	public Transform numbersHolder;
	public Transform opertorsHolder;

	public bool howToPlay;
	public bool hintUsed;
	public bool isGiveUp;
	public bool staticAnswerAnimationDone;
	/// <summary>
	/// Drag sets this flag on the first equation that matches the answer, and after that it stops
	/// checking.
	/// </summary>
	public bool gameDone;

	void Awake()
	{
		if(instance==null)
		{
			instance = this;
		}
	}

	public void hideButtonWhenGiveUp()
	{
		skipButton.SetActive(false);
		solutionButton.SetActive(false);
		hintButton.SetActive(false);
	}
}
