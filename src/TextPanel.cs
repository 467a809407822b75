/*
 * Shows its own object and sets the text to the infoTexts entry for the given id.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextPanel : MonoBehaviour 
{
    
    public Text textInfo; 
    public string[] infoTexts;
    
    public void UpdateInfo (int id)
    {
        gameObject.SetActive(true);
        textInfo.text = infoTexts[id];
    }
}
