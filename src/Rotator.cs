/*
 * Spins a wheel when pressed and colors a board cell by where it stops. The coroutine turns the
 * object a random number of 60-degree steps over about one second, playing a sweep sound every 0.2
 * seconds. It then shows the cell with the sprite for the new colorId and stops the animator.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Rotator : MonoBehaviour, IPointerDownHandler
{

    public int colorId;

    public Image cell;

    public Field fieldController;

    public Text textInfo;
    public Text namePlayer;
    public Image imageAvatar;
    public Animator anim;

    public bool isAllowed = true;
    
    private float initSpeed = 720f;

    void OnEnable()
    {
        anim.enabled = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(!isAllowed)return;

        StartCoroutine(RotateMe());

        isAllowed = false;
    }

    IEnumerator RotateMe()
    {
        float _t = 0f;
        // The int overload of Random.Range excludes the upper bound, so turns is 14 to 25.
        int turns = Random.Range(14,26);
        float _rotAngle = turns*60f;

        Quaternion initRot = transform.rotation;
        
        float _tt = 0f;

        while(_t<1f)
        {
            _t+=Time.deltaTime;
            _tt+=Time.deltaTime;
            if(_tt>0.2f)
            {
                AudioManager.PlayOnce(AudioManager.instance.sweepSound);
                _tt = 0f;
            }

            transform.rotation = initRot * Quaternion.Euler(0f,0f,Mathf.Lerp(0f,_rotAngle,_t));
    
            yield return null;
        }

        // The three colors cycle: starting at colorId 0, 16 turns gives 16 % 3 = 1.
        colorId = (colorId + turns)%3;

        cell.gameObject.SetActive(true);
        cell.sprite = fieldController.colorSprites[ colorId ];
        anim.enabled = false;
    }
}
