using System.Data;

using UnityEngine;

using UnityEngine.UI;

// on every number and operator button
public class Drag : MonoBehaviour
{
	// press the button as on a keyboard
	public void initializeKeyboardButtonClick()
	{
		if(!GameManagerScript.instance.staticAnswerAnimationDone)
		{
			TweenAnimations.instance.staticAnswerCenterToLeft();
			GameManagerScript.instance.staticAnswerAnimationDone = true;
		}

		// numbers pressed one after another attach: 9 then 1 make 91
		Text equation = GameManagerScript.instance.equationAnswer.GetComponent<Text>();
		equation.text += GetComponentInChildren<Text>().text;

		if(!GameManagerScript.instance.gameDone && isAnswer(equation.text))
		{
			GameManagerScript.instance.gameDone = true;
			if(GameManagerScript.instance.howToPlay)
			{
				HowToPlayManager.instance.fullScreenButtonClicked();
			}
		}
	}

	// an equation that doesn't evaluate yet, such as "91+", is no answer
	bool isAnswer(string equation)
	{
		try
		{
			return System.Convert.ToDouble(new DataTable().Compute(equation, null)) == HowToPlayManager.instance.currentQuestionAnswer;
		}
		catch(System.Exception)
		{
			return false;
		}
	}
}
