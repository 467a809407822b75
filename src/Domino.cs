/*
 * A domino tile whose two halves show sprites from the controller's current graphics set, with
 * index 0 of that set used as the back image. Init stores the values and assigns the sprites.
 * TurnFront and TurnBack flip the tile by squeezing its height to zero, swapping which images are
 * enabled and restoring the height. The front flip takes about 0.25 seconds and the back flip
 * about 0.67.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Domino : MonoBehaviour {

	public Image leftImage;
	public Image rightImage;
	public Image backImage1;
	public Image backImage2;

	public int left;
	public int right;

	DominoController dc;

	float initX;

	/// <summary>
	/// Awake runs during Instantiate, so Init can be called right after creation and still find the
	/// controller.
	/// </summary>
	void Awake()
	{
		dc=FindObjectOfType<DominoController>();

		initX=transform.localScale.x;
	}

	public void Init(int _left, int _right)
	{
		left=_left;
		right=_right;

		backImage1.sprite=backImage2.sprite=dc.graphSets[dc.currentSetId].myList[0];

		// A value of 0 has no face sprite, so its image stays disabled; TurnFrontCoroutine
		// re-enables only halves above 0.
		if(_left>0)
		{
			leftImage.sprite=dc.graphSets[dc.currentSetId].myList[_left];
		}
		else 
		{
			leftImage.enabled=false;
		}

		if(_right>0)
		{
			rightImage.sprite=dc.graphSets[dc.currentSetId].myList[_right];
		}
		else
		{
			rightImage.enabled=false;
		}
	}

	public void TurnBack()
	{
		AudioManager.PlayOnce(AudioManager.instance.rotateSound);

		// Stops any flip still running, so two coroutines don't write the scale at once.
		StopAllCoroutines();

		StartCoroutine(TurnBackCoroutine());
	}

	public void TurnFront()
	{
		AudioManager.PlayOnce(AudioManager.instance.rotateSound);

		StopAllCoroutines();

		StartCoroutine(TurnFrontCoroutine());
	}
	
	IEnumerator TurnFrontCoroutine()
	{
		float _t=0f;
		while (_t<1f)
		{
			_t+=Time.deltaTime*8;

			transform.localScale=new Vector3(initX, Mathf.Lerp(initX, 0, _t), initX);

			yield return null;
		}

		if(left>0)
		{
			leftImage.enabled=true;
		}

		if(right>0)
		{
			rightImage.enabled=true;
		}

		leftImage.transform.parent.GetComponent<Image>().enabled=true;
		rightImage.transform.parent.GetComponent<Image>().enabled=true;

		backImage1.enabled=false;
		backImage2.enabled=false;

		_t=0f;
		while (_t<1f)
		{
			_t+=Time.deltaTime*8;

			transform.localScale=new Vector3(initX,Mathf.Lerp(0, initX, _t), initX);

			yield return null;
		}
	}

	IEnumerator TurnBackCoroutine()
	{
		float _t=0f;
		while (_t<1f)
		{
			_t+=Time.deltaTime*3;

			transform.localScale=new Vector3(initX, Mathf.Lerp(initX, 0, _t), initX);

			yield return null;
		}

		leftImage.enabled=false;
		rightImage.enabled=false;

		leftImage.transform.parent.GetComponent<Image>().enabled=false;
		rightImage.transform.parent.GetComponent<Image>().enabled=false;

		backImage1.enabled=true;
		backImage2.enabled=true;

		_t=0f;
		while (_t<1f)
		{
			_t+=Time.deltaTime*3;

			transform.localScale=new Vector3(initX,Mathf.Lerp(0, initX, _t), initX);

			yield return null;
		}
	}

	void Update () {
		
	}
}
