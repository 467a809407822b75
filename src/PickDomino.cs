/*
 * Lets the current player take a domino from the shared pile. Pressing lifts the tile one level up
 * the hierarchy so it can follow the pointer. On release, the tile moves into the current player's
 * hand panel and that panel's spacing tightens. DominoController then rechecks moves, and this
 * component is replaced by MoveDomino with the tile turned face up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PickDomino : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{

    private Camera uiCam;
    private DominoController dc;

    void Awake()
    {
        uiCam = GameObject.Find("UICamera").GetComponent<Camera>();
    }
    
    public void OnDrag(PointerEventData eventData)
    {
        transform.position = new Vector3(uiCam.ScreenToWorldPoint(eventData.position).x,
                                        uiCam.ScreenToWorldPoint(eventData.position).y,transform.position.z);
                
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        AudioManager.PlayOnce(AudioManager.instance.takeSound);
        
        // Reparents to the grandparent; true keeps the tile's world position.
        Transform oldParent = transform.parent.parent;
        transform.SetParent(oldParent, true);
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
        DropDominoHome(eventData);
    }    

    void Start()
    {
        dc = FindObjectOfType<DominoController>();
    }

    void Update()
    {

    }

    private void DropDominoHome(PointerEventData eventData)
    {
        transform.SetParent(dc.panelPlayer[dc.playerId].transform,false);
        transform.SetAsLastSibling();
        transform.rotation = Quaternion.identity;

        dc.homeDominoes.Remove(this.gameObject);
    
            if(dc.playerId == 0)
            {
                dc.player0Dominoes.Add(this.gameObject);
                // Spacing is 8 for up to 7 tiles and drops by 4 for each extra tile; with 9
                // children it is 8 - 2*4 = 0.
                dc.panelPlayer[0].GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 8 - Mathf.Clamp(dc.panelPlayer[0].transform.childCount-7,0,30)*4);
            }
            else
            {
                dc.player1Dominoes.Add(this.gameObject);
                dc.panelPlayer[1].GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 8 - Mathf.Clamp(dc.panelPlayer[1].transform.childCount-7,0,30)*4);
    }

        // MoveDomino's Awake, which AddComponent below runs, sets both back to true.
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        dc.CheckMoves();
        gameObject.AddComponent<MoveDomino>();
        GetComponent<Domino>().TurnFront();

        // Removes only this component, so a tile can be taken from the pile just once.
        Destroy(this);
    }

}
