using UnityEngine;

using DG.Tweening;

public class TweenAnimations : MonoBehaviour
{
	public static TweenAnimations instance;

	void Awake()
	{
		if(instance==null)
		{
			instance = this;
		}
	}

	// scale up a little and back to 1
	public Sequence DefaultBounceEffectForNumbers(Transform target)
	{
		Sequence anim = DOTween.Sequence();
		anim.Append(target.DOScale(1.2f, 0.15f));
		anim.Append(target.DOScale(1f, 0.15f));
		return anim;
	}

	// move the target from the centre to the left, to leave room for the equation
	public void staticAnswerCenterToLeft()
	{
		GameManagerScript.instance.staticExpactedAnswer.DOLocalMoveX(-250, 0.3f).SetEase(Ease.OutCubic);
	}
}
