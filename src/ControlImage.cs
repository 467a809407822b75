/*
 * Moves, scales and rotates an image by touch. toucheIds holds the pointers pressed on it: one
 * finger drags the image, and two fingers pinch and twist it relative to a baseline captured when
 * the second finger lands.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ControlImage : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public List<int>toucheIds;

	float dist;

	Vector3 startScale;
	Vector3 initRotation;

	void Start () 
	{
		toucheIds=new List<int>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(toucheIds.Count==1)
		{
			Touch _t=TouchOf(toucheIds[0]);

			if(_t.phase==TouchPhase.Moved)
			{
				transform.Translate(_t.deltaPosition, Space.World);
			}
		}

		if(toucheIds.Count>=2)
		{
			if(TouchOf(toucheIds[0]).phase==TouchPhase.Moved || TouchOf(toucheIds[1]).phase==TouchPhase.Moved)
			{
				Vector3 _v=TouchOf(toucheIds[0]).position-TouchOf(toucheIds[1]).position;

				float _dist=_v.magnitude;

				// Scale is relative to the baseline: fingers that started 200 pixels apart and are
				// now 300 apart give 1.5 times startScale.
				transform.localScale=startScale*_dist/dist;

				float _angle=Vector2.Angle(_v, initRotation);

				Vector3 cross = Vector3.Cross(_v, initRotation);

				// The sign of the cross product's z picks the turn direction. initRotation is
				// updated afterwards, so each frame applies only the angle that changed since the
				// previous frame.
				transform.rotation=Quaternion.AngleAxis(-_angle* Mathf.Sign(cross.z),Vector3.forward)*transform.rotation;

				initRotation=_v;
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		AudioManager.PlayOnce(AudioManager.instance.clickSound);

		toucheIds.Add(eventData.pointerId);

		print(toucheIds.Count);

		if(toucheIds.Count>=2)
		{
			startScale=transform.localScale;

			initRotation=TouchOf(toucheIds[0]).position-TouchOf(toucheIds[1]).position;

			dist=initRotation.magnitude;

			print(dist);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(toucheIds.Contains(eventData.pointerId))
		{		
			toucheIds.Remove(eventData.pointerId);
			
			print(toucheIds.Count);
		}
	}

	// A finger's touch by its id, which is not its index in Input.touches; none (as for the mouse) gives a touch that has not moved.
	Touch TouchOf(int fingerId)
	{
		return System.Array.Find(Input.touches, t => t.fingerId == fingerId);
	}
}
