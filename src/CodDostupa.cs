/*
 * Shows an addition question and opens the pending ParentsSettings link only when the player types
 * the correct two-digit sum. Digit buttons feed InsertNum, which edits a two-character answer and
 * stores its digits in TotalDec and TotalDigit. Update compares them with Total every frame, and
 * on a match PrepareLocker opens the link, logs an analytics event and hides the canvas.
 * HideCanvas also clears the stored URL, so the link opens at most once until it is set again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class CodDostupa : MonoBehaviour {

    #region games widgets
    /// <summary>
    /// The answer is held as two characters, tens then ones, and a space marks an empty slot.
    /// </summary>
    string rightSide = "  ";
    public List<Button> numberButtons;
    public static int TotalDigit;
    private int Total;
    public GameObject BgMusicHolder;
    #endregion

	public static int TotalDec = 0;
    int firstNumber, secondNumber;
    public Button bigPanel;
    public Button closeButton;
    public Canvas _cs;
    public Text topText;
    // Use this for initialization
    void Start ()
    {
        BgMusicHolder = GameObject.Find("Bg_audio");

        #region buttons listeners
        // Each button passes its own GameObject name, so the eleven buttons must be named with a
        // digit, or -1 for erase.
        numberButtons[0].onClick.AddListener(() => { 
            InsertNum(numberButtons[0].name);
        });
        numberButtons[1].onClick.AddListener(() => { 
            InsertNum(numberButtons[1].name);
        });
        numberButtons[2].onClick.AddListener(() => {
            InsertNum(numberButtons[2].name);
        });
        numberButtons[3].onClick.AddListener(() => {
            InsertNum(numberButtons[3].name);
        });
        numberButtons[4].onClick.AddListener(() => {
            InsertNum(numberButtons[4].name);
        });
        numberButtons[5].onClick.AddListener(() => {
            InsertNum(numberButtons[5].name);
        });
        numberButtons[6].onClick.AddListener(() => {
            InsertNum(numberButtons[6].name);
        });
        numberButtons[7].onClick.AddListener(() => { 
             InsertNum(numberButtons[7].name);
        });
        numberButtons[8].onClick.AddListener(() => {
            InsertNum(numberButtons[8].name);
        });
        numberButtons[9].onClick.AddListener(() =>{
            InsertNum(numberButtons[9].name);

        });
        numberButtons[10].onClick.AddListener(() =>{
            InsertNum(numberButtons[10].name);
        });
        bigPanel.onClick.AddListener(() => {
            HideCanvas();
        });
        #endregion

        Init();
    }

    /// <summary>
    /// Builds a sum whose answer has two digits. Example: dec 3, OnesDigit 5 and TotalDigitTmp 7
    /// give 35-7=28, which splits into 2 and 8; Total is 28+7=35 and the question reads 28 + 7 =.
    /// </summary>
    public void Init(){
        rightSide = "  ";
        int
            dec = UnityEngine.Random.Range(2, 10),
            OnesDigit = UnityEngine.Random.Range(1, 10),
            TotalDigitTmp = UnityEngine.Random.Range(4, 10);
        // Keeping the two digits different means the first number never ends in zero.
        if(OnesDigit == TotalDigitTmp){
          TotalDigitTmp--;
        }
        Total = dec* 10 +OnesDigit - TotalDigitTmp;
        dec = Total/10;
        OnesDigit = Total % 10;
        // Total ends up as the original dec*10+OnesDigit, which lies in 21..99 and has a nonzero
        // ones digit. A half-entered answer such as "2 ", read as 20, therefore never matches.
        Total = dec * 10 + OnesDigit + TotalDigitTmp;
        firstNumber = dec * 10 + OnesDigit;
        secondNumber = TotalDigitTmp;
        UpdateText();
    }

    IEnumerator PrepareLocker(float _t){
        yield return new WaitForSeconds(_t);
        // Nothing opens unless a URL is pending; urlState decides which event is logged.
        if(Camera.main.GetComponent<ParentsSettings>().marketingurl!=string.Empty){
            if(Camera.main.GetComponent <ParentsSettings>().urlState == ParentsSettings.UrlState.Marketing){
				Application.OpenURL(Camera.main.GetComponent<ParentsSettings>().marketingurl);
				Dictionary<string, object> eventParameters = new Dictionary<string, object>();
				eventParameters.Add("Marketing_clicked", "Link_opened");

                Analytics.CustomEvent("Marketing_element", eventParameters);
                HideCanvas();
                yield return null;
            }
            else  if(Camera.main.GetComponent<ParentsSettings>().urlState == ParentsSettings.UrlState.RateUs)
            {
				Application.OpenURL(Camera.main.GetComponent<ParentsSettings>().marketingurl);
				Dictionary<string, object> eventParameters = new Dictionary<string, object>();
				eventParameters.Add("RateUs_clicked", "Rate_opened");
                PlayerPrefs.SetInt("rateClicked", 1);
                Analytics.CustomEvent("Rate_Us", eventParameters);
                HideCanvas();
                yield return null;
            }
        }
    }

    private void HideCanvas()
    {
        // Clearing the URL keeps a later correct answer from opening it again.
        Camera.main.GetComponent<ParentsSettings>().marketingurl = string.Empty;
        _cs.enabled = false;
    }
    public void UpdateText()
    {
        topText.text = firstNumber.ToString() + " + " + secondNumber.ToString() + " = " + rightSide;
    }

    void InsertNum(string _buttonID)
    {
        int _targetID;
        int.TryParse(_buttonID, out _targetID);
        // First slot empty: 1..9 is accepted, while 0 and erase are ignored. Second slot empty: a
        // digit completes the answer and erase clears both slots. Both filled: only erase works,
        // and it drops the ones digit. A name that fails to parse counts as 0.
        if (rightSide[0] == ' ')
        {
            if(_targetID!=-1 && _targetID!=0)
            rightSide = _targetID.ToString()+" ";
        }
        else
        if (rightSide[1] == ' ')
        {
            if (_targetID != -1)
            rightSide = rightSide[0].ToString()+_targetID.ToString();
            else rightSide="  ";
        }
        else
        if(_targetID == -1)
            rightSide = rightSide[0].ToString()+" ";

		// Empty slots count as zero, so "4 " is read as 40.
		if (rightSide [0] != ' ')
			int.TryParse (rightSide.Substring(0,1), out TotalDec);
		else
			TotalDec = 0;
		if (rightSide [1] != ' ')
			int.TryParse (rightSide.Substring(1,1), out TotalDigit);
		else
			TotalDigit = 0;
        print(_buttonID + "/" + _targetID.ToString() + "/" + rightSide);
        UpdateText();
    }

    void Update()
    {
        // Zeroing the digits keeps the match from firing again on the following frames.
        if (TotalDec * 10 + TotalDigit == Total)
        {
            TotalDec = 0;
            TotalDigit = 0;
            StartCoroutine(PrepareLocker(0.2f));
        }
    }
}
