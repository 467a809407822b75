using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetPrefs : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnGUI()
    {
        if(GUI.Button(new Rect(50,50,100,100),"Reset"))
        {
            PlayerPrefs.DeleteAll();
        }

        if(GUI.Button(new Rect(150,50,100,100),"Test"))
        {
            Application.LoadLevel("ProgressBar");
        }
    }
}
