/*
 * A UI card that flips by squeezing its width to zero, swapping its front and back images, and
 * widening again, each half taking about a third of a second. TurnBack and OnEnable set the face
 * at once and disable the card's Button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Card : MonoBehaviour {

	public Image frontImage;
	public Image backImage;

	public bool isFacing;

	public void Turn()
	{
		StartCoroutine(TurnCard(isFacing));
	}

	IEnumerator TurnCard(bool _isFacing)
	{
		AudioManager.PlayOnce(AudioManager.instance.rotateSound);

		float _t=0f;

		while(_t<1f)
		{
			_t+=Time.deltaTime*3;

			transform.localScale=new Vector3(Mathf.Lerp(1,0,_t), 1,1); 

			yield return null;
		}

		// Uses the value captured when Turn was called, so the new face is the opposite of the one
		// shown when the flip began.
		isFacing=!_isFacing;

		frontImage.gameObject.SetActive(isFacing);
		backImage.gameObject.SetActive(!isFacing);

		_t=0f;

		while(_t<1f)
		{
			_t+=Time.deltaTime*3;

			transform.localScale=new Vector3(Mathf.Lerp(0,1,_t), 1,1); 

			yield return null;
		}
	}

	void OnEnable()
	{
		frontImage.gameObject.SetActive(isFacing);
		backImage.gameObject.SetActive(!isFacing);

		GetComponent<Button>().interactable=false;
		// Renames the object after its front sprite, so cards showing the same sprite share a
		// name.
		name=frontImage.sprite.name;
	}

	public void TurnBack()
	{
		AudioManager.PlayOnce(AudioManager.instance.rotateSound);

		isFacing=false;

		frontImage.gameObject.SetActive(isFacing);
		backImage.gameObject.SetActive(!isFacing);

		GetComponent<Button>().interactable=false;
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
}
