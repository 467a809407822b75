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
