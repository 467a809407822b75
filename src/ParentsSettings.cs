using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParentsSettings : MonoBehaviour 
{
    public UnityEngine.UI.Button SettingsButton;
    public Canvas calc_Canvas;
    public UrlState urlState;
    public string marketingurl = string.Empty;
	
    void Start() 
    {
        urlState = UrlState.None;
        calc_Canvas.enabled = false; 		
	}

    public void ShowParentControl()
    {
    	calc_Canvas.enabled = true;
        calc_Canvas.gameObject.GetComponent<CodDostupa>().Init();
    }

    // A link button passes its address; the gate opens it once the sum is answered.
    public void OpenMarketing(string _url)
    {
        urlState = UrlState.Marketing;
        marketingurl = _url;
        ShowParentControl();
    }

    public void OpenRateUs(string _url)
    {
        urlState = UrlState.RateUs;
        marketingurl = _url;
        ShowParentControl();
    }

    // Update is called once per frame
    void Update () 
    {
	}
    
    public enum UrlState
        {
            None,
            Marketing,
            RateUs
        }
}
