/*
 * A board slot that accepts a dragged domino when one of the domino's ends equals hotId, which the
 * domino controller sets to an open end of the chain. On an empty board hotId is -1 and any domino
 * is accepted. On a match it updates the controller's open end and moves a slot index outward,
 * then Catch snaps the tile into place and passes the turn; otherwise the tile is sent back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CatchDomino : MonoBehaviour, IDropHandler {

	public int hotId;

	public int myId;

	public Quaternion initRot;

	DominoController dc;

	void Start()
	{
		initRot=transform.rotation;

		dc=FindObjectOfType<DominoController>();
	}

	void Update () {
		
	}

	public void Catch(GameObject _me)
	{
		AudioManager.PlayOnce(AudioManager.instance.takeSound);

		_me.GetComponent<MoveDomino>().isCaught=true;

		_me.GetComponent<MoveDomino>().enabled=false;

		_me.transform.SetParent(transform.parent, true);
		_me.transform.localPosition=transform.localPosition;
		_me.transform.rotation=transform.rotation;
		_me.transform.localScale=transform.localScale;

		_me.GetComponent<Domino>().StopAllCoroutines();

		foreach(var shad in dc.fieldShadows)
		{
			shad.SetActive(false);
		}

		dc.SetNextMove();
	}

	public void OnDrop(PointerEventData eventData)
	{
		GameObject _me=eventData.pointerDrag.gameObject;

		// First tile: both of its values become open ends, and both slot indices step one place
		// outward from the middle.
		if(hotId==-1)
		{
			dc.leftSideId=_me.GetComponent<Domino>().right;
			dc.rightSideId=_me.GetComponent<Domino>().left;

			dc.leftShadowId--;
			dc.rightShadowId++;

			Catch(_me);

			return;
		}

		// The open end becomes the tile's other half; with a hotId of 3 and a tile (3,5), the new
		// end is 5.
		if(_me.GetComponent<Domino>().left==hotId)
		{	
			if(myId==0)
			{
				dc.leftSideId=_me.GetComponent<Domino>().right;
				dc.rightShadowId+=1;
			}
			else 
			{
				dc.rightSideId=_me.GetComponent<Domino>().right;
				dc.leftShadowId-=1;
			}

			Catch(_me);
		}
		else if(_me.GetComponent<Domino>().right==hotId)
		{
			if(myId==0)
			{
				dc.leftSideId=_me.GetComponent<Domino>().left;
				dc.rightShadowId+=1;
			}
			else 
			{
				dc.rightSideId=_me.GetComponent<Domino>().left;
				dc.leftShadowId-=1;
			}

			Catch(_me);
		}
		else 
		{
			_me.GetComponent<MoveDomino>().GetBack();

			foreach(var shad in dc.fieldShadows)
			{
				shad.SetActive(false);
			}
		}
	}
}
