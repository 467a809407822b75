/*
 * Lets a player drag a domino from their hand onto the board. Pointer down stores the tile's
 * parent and sibling slot, asks DominoController to show matching shadow places and shifts the
 * hand panel 50 units sideways. Pointer up undoes that shift and, unless isCaught was set, returns
 * the tile to its slot. While dragging, the tile moves under the play panel, is scaled up and
 * turns toward any active shadow within 200 units.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class MoveDomino : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,
                          IDragHandler, IBeginDragHandler, IEndDragHandler
{

    private Camera uiCam;
    
    private DominoController dc;

    private Domino domino;
    
    private RectTransform rectTransform;
    private Vector2 currentPointerPosition;
    private Vector2 previousPointerPosition;

    private Transform _parent;
    private int _siblingId;

    private Vector3 initPos;
    private float deltaX;
    private Vector3 initScale;

    /// <summary>
    /// Records whether the 50-unit hand shift has been undone, so OnBeginDrag and OnPointerUp
    /// together undo it only once.
    /// </summary>
    private bool isHome = false;


    /// <summary>
    /// Reset to false on pointer down, so a release puts the tile back unless something sets it
    /// first.
    /// </summary>
    public bool isCaught = false;
    
    private float scaleFactor = 1.3f;

    void Awake()
    {
        initScale = this.transform.localScale;
        uiCam = GameObject.Find("UICamera").GetComponent<Camera>();
        dc = FindObjectOfType<DominoController>();
        domino = GetComponent<Domino>();

        rectTransform = transform.GetComponent<RectTransform>();
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void OnPointerDown(PointerEventData data)
    {
        AudioManager.PlayOnce(AudioManager.instance.takeSound);
        _parent = transform.parent;
        _siblingId = transform.GetSiblingIndex();

        isCaught = false;

        dc.CheckShadows(domino.left,domino.right);

        // Panels whose name contains "1" move left, the others move right; OnPointerUp and
        // OnBeginDrag apply the opposite shift.
        _parent.transform.localPosition -= Vector3.right*50f*(_parent.name.Contains("1")?1:-1); 
    
        isHome = false;
    }
    
    public void OnPointerUp(PointerEventData data)
    {
        if(!isCaught)
        {
            GetBack();
        }

        if(!isHome)
        {
            _parent.transform.localPosition += Vector3.right*50f*(_parent.name.Contains("1")?1:-1);
        }

        isHome = true;
        
        // Restores the scale after every release, undoing the 1.3 enlargement from OnBeginDrag.
        this.transform.localScale = initScale;
    }

    public void GetBack()
    {
        AudioManager.PlayOnce(AudioManager.instance.wrongSound);
        // Passing false keeps local values, so the tile fits back into its original slot instead
        // of staying where it was dropped.
        transform.SetParent(_parent, false);
        transform.localRotation = Quaternion.identity;
        transform.SetSiblingIndex(_siblingId);
    }

    public void OnDrag(PointerEventData data)
    {
        if (rectTransform == null)
            return;

        // Large defaults stand for an inactive shadow, so the nearer-shadow choice below skips it.
        float distL=1000000f;float distR=1000000f;
        transform.position = new Vector3(uiCam.ScreenToWorldPoint(data.position).x,
                                        uiCam.ScreenToWorldPoint(data.position).y,transform.position.z);
        

        if(dc.shadowPrefab1.activeSelf)
        { 
            distL = (transform.position - dc.shadowPrefab1.transform.position).magnitude;
            if(distL<200f)
            {
                // The blend factor reaches 1 at 100 units and rises beyond that when closer; at
                // 150 units it is (200-150)/200*2 = 0.5.
                transform.rotation = Quaternion.Slerp(transform.rotation,dc.shadowPrefab1.transform.rotation,(200f - distL)/200f*2f);
            }
        } 

        if(dc.shadowPrefab2.activeSelf)
        {
            distR = (transform.position - dc.shadowPrefab2.transform.position).magnitude;
            if(distR<200f)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation,dc.shadowPrefab2.transform.rotation,(200f - distR)/200f*2f);
            }
        }    
        
        // Shifts the tile sideways by up to 100 units, falling to 0 at 100 units from the nearer
        // shadow; at 150 units the factor 0.5 gives 50. Lerp clamps the factor, so with no shadow
        // in range the full 100 applies.
        transform.localPosition -= Vector3.right * Mathf.Lerp(100f,0f,(200f - (distL<distR?distL:distR))/200f*2f) *(_parent.name.Contains("1")?1:-1);
    }

    public void OnBeginDrag(PointerEventData data)
    {
        
        if(!isHome )
        {
            _parent.transform.localPosition += Vector3.right*50f*(_parent.name.Contains("1")?1:-1);
        }

        isHome = true;
        
        transform.SetParent(dc.playPanel.transform,true);
        transform.localScale = initScale * scaleFactor;
        // With raycast blocking off, pointer raycasts reach objects under the dragged tile;
        // OnEndDrag turns it back on.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        
    }

}
