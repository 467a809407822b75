/*
 * Paints strokes into a 400x500 render texture through an offscreen orthographic camera on this
 * object. Start builds the texture and camera, then PickImage draws a slot's stored texture into
 * it and shows the live texture on the plane and UI. UpdateImage places brush shapes under the
 * pointer on the camera's only visible layer and renders over existing pixels, and DockBrush moves
 * them out of view. SaveImage copies the texture into a new Texture2D for a slot, and PickImage
 * saves the current slot before switching. SetColor, SetBrushSize and SetEraser choose the tool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Painter : MonoBehaviour
{
    RenderTexture _rt;
    Texture _startTexture;
    Camera _rtCam;
    public int paintRadius = 30;
    public int paintLayer = 20;
    public Color paintColor;
    public int hideLayer;


    public RawImage ri;
    public RawImage[] ri_small;
    public GameObject test;
    public GameObject plane;
    public int imageId;
    public RawImage[] myRawFriends;

    public Color[] palleteColors;
    public Transform pencilHolder;

    public GameObject painter1;
    public GameObject painter2;
    public GameObject painterConnector;
    public GameObject eraser1;
    public GameObject eraser2;
    public GameObject eraserConnector;

    Vector3 _lastMousePos;
    /// <summary>
    /// True while a stroke is in progress, so the next point is joined to _lastMousePos; DockBrush
    /// resets it.
    /// </summary>
    bool _lastHit;

    public GameObject brushSizePanel;
    public int[] brushSizes;

    bool isEraser;

    void Start()
    {
        SetColor(1);
        SetBrushSize(2);
        test.layer = paintLayer;
        plane.transform.localScale = new Vector3(40, 1, 50);
        // Only created once, so OnEnable can use a null _rt to tell that Start has not run yet.
        if (_rt == null)
        {
            _rt = new RenderTexture(400, 500, 0, RenderTextureFormat.ARGB32);
            _rt.Create();
        }
        _rtCam = this.gameObject.GetComponent<Camera>();
        _rtCam.aspect = 0.8f;
        _rtCam.enabled = false;
        _rtCam.orthographic = true;
        // Half-height 250 gives a view 500 units tall, and aspect 0.8 makes it 400 wide, one unit
        // per texture pixel.
        _rtCam.orthographicSize = 250;
        // With paintLayer 20 only layer 20 is rendered, so brush shapes on hideLayer stay out of
        // the image.
        _rtCam.cullingMask = 1 << paintLayer;
        _rtCam.clearFlags = CameraClearFlags.SolidColor;
        _rtCam.backgroundColor = new Color(0.5f, 0.5f, 0.5f, 0);



        painter1.layer = painter2.layer = painterConnector.layer = eraser1.layer = eraser2.layer = eraserConnector.layer = hideLayer;
        _lastHit = false;

        // Every slot starts from the test object's texture, and _startTexture remembers it so
        // SaveImage never destroys it.
        for (int i = 0; i < myRawFriends.Length; ++i)
        {
            RawImage current = myRawFriends[i];
            Texture texture = test.GetComponent<Renderer>().material.mainTexture;
            ri_small[i].texture = texture;
            current.texture = _startTexture = texture;
        }

        PickImage(imageId);

        painter1.SetActive(true);
        painter2.SetActive(true);
        painterConnector.SetActive(true);
    }

    void OnEnable()
    {
        // OnEnable runs before Start, when the camera and texture are not set up yet.
        if (_rt != null)
        {
            PickImage(imageId);
        }
    }

    public void SetBrushSize(int _size){
        AudioManager.PlayOnce(AudioManager.instance.pressSound);
        // _size indexes brushSizes and matches the sibling index of the panel child whose marker
        // is shown.
        paintRadius = brushSizes[_size];
        foreach(Transform child in brushSizePanel.transform){
            if(child.GetSiblingIndex() != _size){
                child.GetChild(0).gameObject.SetActive(false);
            }else{
                child.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    public void SetEraser(bool _trigger){
        eraser1.GetComponent<Renderer>().enabled = eraser2.GetComponent<Renderer>().enabled = eraserConnector.GetComponent<Renderer>().enabled = _trigger;
        painter1.GetComponent<Renderer>().enabled = painter2.GetComponent<Renderer>().enabled = painterConnector.GetComponent<Renderer>().enabled = !_trigger;
        if(_trigger){
            SetBrushSize(brushSizes.Length-1);
        }
    }

    public void SetColor(int _color){
        // Index 0 means the eraser, and its palette color still tints the size buttons below.
        if(_color == 0){
            isEraser = true;
            SetEraser(true);
            AudioManager.PlayOnce(AudioManager.instance.eraseSound);
        }else{
            AudioManager.PlayOnce(AudioManager.instance.pressSound);
            SetEraser(false);
            paintColor = palleteColors[_color];
            if(isEraser){
                SetBrushSize(2);
                isEraser = false;
            }
        }
        foreach(Transform child in brushSizePanel.transform){
            child.GetComponent<Image>().color = palleteColors[_color];
        }
        foreach (Transform pencil in pencilHolder)
        {
            if(pencil.GetSiblingIndex() == _color){
                pencil.transform.localScale = Vector3.one*1.2f;
            }else{
                pencil.transform.localScale = Vector3.one;
            }
        }
    }

    public void SaveImage(int _id){
        if(_id == -1){
            _id = imageId;
        }
        Texture2D copiedBoard = new Texture2D(400, 500, TextureFormat.ARGB32, false);
        // ReadPixels reads from the active render texture, so it must be set first.
        RenderTexture.active = _rt;
        copiedBoard.ReadPixels(new Rect(0,0,400,500),0,0);
        copiedBoard.Apply();
        // The previous saved copy is freed, but the shared start texture is kept.
        if (myRawFriends[_id].texture != _startTexture) Destroy(myRawFriends[_id].texture);
        myRawFriends[_id].texture = ri_small[_id].texture = copiedBoard;
        ri.texture = _rt;
        RenderTexture.active = null;
    }

    public void PickImage(int _id)
    {
        AudioManager.PlayOnce(AudioManager.instance.takeSound);
        // Stores the outgoing slot's drawing; on the call from Start the ids match and nothing is
        // saved.
        if (_id != imageId)
        {
            SaveImage(imageId);

        }
        imageId = _id;
        // Depth-only clearing lets later stroke renders add onto the existing pixels instead of
        // wiping them.
        _rtCam.clearFlags = CameraClearFlags.Depth;
        RenderTexture.active = _rt;
        _rtCam.Render();
        _rtCam.nearClipPlane = 0;
        _rtCam.farClipPlane = 600;
        // The test quad is shown only for this render, which copies the slot's texture into _rt.
        test.GetComponent<Renderer>().enabled = true;
        test.GetComponent<Renderer>().material.mainTexture = myRawFriends[imageId].texture;
        RenderTexture.active = null;
        _rt.Release();
        _rtCam.targetTexture = _rt;
        RenderTexture.active = _rt;
        _rtCam.Render();
        if (test.GetComponent<Renderer>().enabled)
        {
            test.GetComponent<Renderer>().enabled = false;
        }
        plane.GetComponent<Renderer>().material.mainTexture = _rt;
        ri.texture = _rt;
        ri_small[imageId].texture = _rt;

    }

    public void DockBrush(){
        // hideLayer is outside the culling mask, and clearing _lastHit stops the next stroke
        // joining this one.
        painter1.layer = eraser1.layer = hideLayer;
        painter2.layer = eraser2.layer = hideLayer;
        painterConnector.layer = eraserConnector.layer = hideLayer;
        _lastHit = false;
    }

    public void UpdateImage(Vector3 _pos)
    {
        Vector3 current = Camera.main.ScreenToWorldPoint(_pos);
        painter1.transform.localScale = new Vector3(paintRadius/10f, paintRadius/10f, paintRadius/10f);
        painter2.transform.localScale = new Vector3(paintRadius/10f, paintRadius/10f, paintRadius/10f);
        painter1.transform.position = new Vector3(current.x, current.z, 0);
        painter1.GetComponent<Renderer>().material.color = paintColor;
        painter2.GetComponent<Renderer>().material.color = paintColor;
        painterConnector.GetComponent<Renderer>().material.color = paintColor;
        painter1.layer = eraser1.layer = paintLayer;
        painter2.layer = eraser2.layer = paintLayer;
        painterConnector.layer = eraserConnector.layer = paintLayer;
        if (_lastHit)
        {
            painter2.transform.position = new Vector3(_lastMousePos.x, _lastMousePos.z, 0);

            // The connector sits midway between the two points with its up axis along their
            // difference, and a 128-unit gap gives y scale 2.
            Vector3 vectorBetween = (_lastMousePos + current) / 2;
            painterConnector.transform.position = new Vector3(vectorBetween.x, vectorBetween.z, 0);
            Vector3 dir = painter2.transform.position - painter1.transform.position;
            painterConnector.transform.rotation = Quaternion.LookRotation(Vector3.forward, dir);
            painterConnector.transform.localScale = new Vector3(paintRadius/10f, dir.magnitude/64, paintRadius/10f);
        }
        else
        {
            // Without a previous point both ends coincide and the connector shrinks to nothing,
            // leaving a single dab.
            painter2.transform.position = new Vector3(current.x, current.z, 0);
            painterConnector.transform.localScale = Vector3.zero;
        }

        _lastHit = true;
        _lastMousePos = current;
        RenderTexture.active = _rt;
        _rtCam.aspect = 0.8f;
        _rtCam.Render();
        RenderTexture.active = null;
    }
}
