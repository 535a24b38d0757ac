/*
 * Language picker window. On start it reads the current language code from GlobalParameters on the
 * "GI" object, ticks the matching toggle, and shows that language's flag and name. Click reads the
 * toggles back, writes the chosen code, string table and ad sprite into GlobalParameters, asks
 * WindowsManager to relocalize, then refreshes this window's own texts. OKClick closes the picker:
 * it either switches to the file menu or, over the start dialog, relocalizes the start window and
 * destroys itself. Start must run before Click or OKClick, since both use the GP and WM references
 * it fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class LNG_WindowScript : MonoBehaviour
{
    /// <summary>
    /// There is one toggle per offered language. Start and Click each pair a toggle with a sprite
    /// and a code, so adding a language means touching both methods.
    /// </summary>
    public Toggle EngCB, GerCB, RusCB, CzhCB, FrnCB, PorCB, SpnCB, UzbCB, JewCB, BlgCB, TrkCB, HolCB, UkrCB, ArmCB;

    public Text ActiveLang, Header, OKButton;
    public Image ActivelangImage;

    public Sprite ENG, SPN, POR, RUS, GER, FRN, NED, TRK, CHZ, BLG, POL, IZR, UZB, ITL, UKR, ARM;

    /// <summary>
    /// This copy of GP.LNG is taken in Start only. Click writes GP.LNG directly and leaves this
    /// field at its starting value.
    /// </summary>
    public string ActiveLNG;

    GlobalParameters GP;
    WindowsManager WM;

    void Start()
    {
        GameObject GI = GameObject.Find("GI");
        WM = GI.GetComponent<WindowsManager>();
        GP = GI.GetComponent<GlobalParameters>();

        ActiveLNG = GP.LNG;

        // Codes are matched exactly. An unmatched code leaves the toggles as set in the scene and
        // the flag image unchanged, yet that image is still copied to GP.Lng_Sprite below.
        switch (ActiveLNG)
        {
            case "ENG":
                EngCB.isOn = true;
                ActivelangImage.sprite = ENG;
                // Here the shown name comes from the toggle's own child Text, whereas Click takes
                // it from entry 0 of the string table.
                ActiveLang.text = EngCB.GetComponentInChildren<Text>().text;
                break;
            case "GER":
                GerCB.isOn = true;
                ActivelangImage.sprite = GER;
                ActiveLang.text = GerCB.GetComponentInChildren<Text>().text;
                break;
            case "RUS":
                RusCB.isOn = true;
                ActivelangImage.sprite = RUS;
                ActiveLang.text = RusCB.GetComponentInChildren<Text>().text;
                break;
            case "CHZ":
                CzhCB.isOn = true;
                ActivelangImage.sprite = CHZ;
                ActiveLang.text = CzhCB.GetComponentInChildren<Text>().text;
                break;
            case "FRN":
                FrnCB.isOn = true;
                ActivelangImage.sprite = FRN;
                ActiveLang.text = FrnCB.GetComponentInChildren<Text>().text;
                break;
            case "POR":
                PorCB.isOn = true;
                ActivelangImage.sprite = POR;
                ActiveLang.text = PorCB.GetComponentInChildren<Text>().text;
                break;
            case "SPN":
                SpnCB.isOn = true;
                ActivelangImage.sprite = SPN;
                ActiveLang.text = SpnCB.GetComponentInChildren<Text>().text;
                break;
            case "UZB":
                UzbCB.isOn = true;
                ActivelangImage.sprite = UZB;
                ActiveLang.text = UzbCB.GetComponentInChildren<Text>().text;
                break;
            case "UKR":
                UkrCB.isOn = true;
                ActivelangImage.sprite = UKR;
                ActiveLang.text = UkrCB.GetComponentInChildren<Text>().text;
                break;
            case "IZR":
                JewCB.isOn = true;
                ActivelangImage.sprite = IZR;
                ActiveLang.text = JewCB.GetComponentInChildren<Text>().text;
                break;
            case "BLG":
                BlgCB.isOn = true;
                ActivelangImage.sprite = BLG;
                ActiveLang.text = BlgCB.GetComponentInChildren<Text>().text;
                break;
            case "TRK":
                TrkCB.isOn = true;
                ActivelangImage.sprite = TRK;
                ActiveLang.text = TrkCB.GetComponentInChildren<Text>().text;
                break;
            case "NED":
                HolCB.isOn = true;
                ActivelangImage.sprite = NED;
                ActiveLang.text = HolCB.GetComponentInChildren<Text>().text;
                break;
            case "ARM":
                ArmCB.isOn = true;
                ActivelangImage.sprite = ARM;
                ActiveLang.text = ArmCB.GetComponentInChildren<Text>().text;
                break;
        }
        // Publishes the flag so other screens, such as MenuScript's Localization, can show it
        // without knowing the code.
        GP.Lng_Sprite = ActivelangImage.sprite;
        Header.text = GP.Lng[47];
        OKButton.text = GP.Lng[10];
    }

    public void Click()
    {
        // Toggles are tested in this fixed order and the first one that is on wins. If none is on,
        // GP keeps its language and the steps after the chain only reapply the current table.
        if (EngCB.isOn)
        {
            ActivelangImage.sprite = ENG;
            GP.LNG = "ENG";
            GP.Lng = Languages.ENG;
            GP.AD_Sprite = GP.Eng_ADS_Sprite;
        }
        else if (GerCB.isOn)
        {
            ActivelangImage.sprite = GER;
            GP.LNG = "GER";
            GP.Lng = Languages.GER;
            GP.AD_Sprite = GP.Ger_ADS_Sprite;

        }
        else if (RusCB.isOn)
        {
            ActivelangImage.sprite = RUS;
            GP.LNG = "RUS";
            GP.Lng = Languages.RUS;
            GP.AD_Sprite = GP.Rus_ADS_Sprite;

        }
        else if (CzhCB.isOn)
        {
            ActivelangImage.sprite = CHZ;
            // The stored code CHZ is what Start matches, while the table is Languages.CZH; the
            // same split holds for NED and Languages.HOL. The code strings here must stay in step
            // with Start's cases.
            GP.LNG = "CHZ";
            GP.Lng = Languages.CZH;
            GP.AD_Sprite = GP.Czh_ADS_Sprite;
        }
        else if (FrnCB.isOn)
        {
            ActivelangImage.sprite = FRN;
            GP.LNG = "FRN";
            GP.Lng = Languages.FRN;
            GP.AD_Sprite = GP.Frn_ADS_Sprite;
        }
        else if (PorCB.isOn)
        {
            ActivelangImage.sprite = POR;
            GP.LNG = "POR";
            GP.Lng = Languages.POR;
            GP.AD_Sprite = GP.Por_ADS_Sprite;
        }
        else if (SpnCB.isOn)
        {
            ActivelangImage.sprite = SPN;
            GP.LNG = "SPN";
            GP.Lng = Languages.SPN;
            GP.AD_Sprite = GP.Spn_ADS_Sprite;
        }
        else if (UzbCB.isOn)
        {
            ActivelangImage.sprite = UZB;
            GP.LNG = "UZB";
            GP.Lng = Languages.UZB;
            GP.AD_Sprite = GP.Uzb_ADS_Sprite;
        }
        else if (UkrCB.isOn)
        {
            ActivelangImage.sprite = UKR;
            GP.LNG = "UKR";
            GP.Lng = Languages.UKR;
            // Ukrainian, like Armenian below, takes the Russian ad sprite rather than one of its
            // own.
            GP.AD_Sprite = GP.Rus_ADS_Sprite;
        }
        else if (JewCB.isOn)
        {
            ActivelangImage.sprite = IZR;
            GP.LNG = "IZR";
            GP.Lng = Languages.IZR;
            GP.AD_Sprite = GP.Izr_ADS_Sprite;
        }
        else if (BlgCB.isOn)
        {
            ActivelangImage.sprite = BLG;
            GP.LNG = "BLG";
            GP.Lng = Languages.BLG;
            GP.AD_Sprite = GP.Blg_ADS_Sprite;
        }
        else if (TrkCB.isOn)
        {
            ActivelangImage.sprite = TRK;
            GP.LNG = "TRK";
            GP.Lng = Languages.TRK;
            GP.AD_Sprite = GP.Trk_ADS_Sprite;
        }
        else if (HolCB.isOn)
        {
            ActivelangImage.sprite = NED;
            GP.LNG = "NED";
            GP.Lng = Languages.HOL;
            GP.AD_Sprite = GP.Hol_ADS_Sprite;
        }
        else if (ArmCB.isOn)
        {
            ActivelangImage.sprite = ARM;
            GP.LNG = "ARM";
            GP.Lng = Languages.ARM;
            GP.AD_Sprite = GP.Rus_ADS_Sprite;
        }
        // GP.Lng must already hold the new table here, because it is the array handed to
        // WindowsManager and the lines after read entries 47, 10 and 0 from it.
        WM.Localization(GP.Lng);
        GP.Lng_Sprite = ActivelangImage.sprite;
        Header.text = GP.Lng[47];
        OKButton.text = GP.Lng[10];
        ActiveLang.text = GP.Lng[0];
    }

    public void OKClick()
    {
        // Over the start dialog, the start window's Localization is called so it picks up the new
        // table, and this picker is removed at once with DestroyImmediate. Anywhere else, OK goes
        // to the file menu.
        if (WM.ActiveWindow != Constants.START_DIALOG)
        {
            WM.ShowWindow(Constants.FILE_MENU);
        }
        else
        {
            GameObject StartWindow = GameObject.Find("Start_Window");
            StartWindow.GetComponent<StartWindowScript>().Localization();
            GameObject.DestroyImmediate(this.gameObject);
        }
    }

}
