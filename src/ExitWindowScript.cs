/*
 * Exit confirmation window. Start gets GlobalParameters from "GI" and localizes the header, the
 * buttons and the optional advert image. OK calls GP.Exit, Cancel returns to the START window
 * through WindowsManager, and the advert button opens a fixed external URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitWindowScript : MonoBehaviour {

    [SerializeField]
    private Text Header;
    [SerializeField]
    private Text OKButton;
    [SerializeField]
    private Text CancelButton;
    [SerializeField]
    private Image ADButton;
    GlobalParameters GP;

    // Use this for initialization
    void Start()
    {
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        Localization();
    }

    void Localization()
    {
        // The header reuses the exit label with a question mark added, and the OK button shows the
        // same label.
        Header.text = GP.Lng[(int)GlobalParameters._LanguageID.ngExitFromApp] + "?";
        OKButton.text = GP.Lng[(int)GlobalParameters._LanguageID.ngExitFromApp];
        CancelButton.text = GP.Lng[(int)GlobalParameters._LanguageID.ngCancel];
        if (ADButton != null)
        {
            ADButton.sprite = GP.AD_Sprite;
        }
    }

    public void OkClick()
    {
        GP.Exit();
    }

    public void CancelClick()
    {
        GameObject.Find("GI").GetComponent<WindowsManager>().ShowWindow((int)WindowsManager.Win.START);
    }

    public void ADClick()
    {
       Application.OpenURL("https://play.google.com/store/apps/details?id=com.braretra.sketchcutpro");
    }

    
}
