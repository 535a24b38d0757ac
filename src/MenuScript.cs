/*
 * Main menu panel: on start it fills its labels and flag from the language table held by
 * GlobalParameters, and its buttons hand work to WindowsManager or IOScript on the "GI" object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class MenuScript : MonoBehaviour {

    GameObject GI;
    [SerializeField] Text NP_TExt, OP_Text, SP_Text, SPas_Text, Cut_Text, ToPDF_Text, LNGText, Units_Text, Devise_Text, FromMe_Text, Exit_Text;
    [SerializeField] Image Lng_Sprite;

    GlobalParameters GP;

    // Use this for initialization
    void Start() {
        GI = GameObject.Find("GI");
        GP = GI.GetComponent<GlobalParameters>();
        Localization();

    }

    /// <summary>
    /// Opens the given window and closes the menu, except for the cut window, where the menu stays
    /// open.
    /// </summary>
    public void Click(int window)
    {
        GI.GetComponent<WindowsManager>().ChangeWindow(window);

        if(window != Constants.CUT_WINDOW)
            GI.GetComponent<WindowsManager>().OnOffMenu(false);

    }

    /// <summary>
    /// Runs only from Start, so nothing in this class refreshes these texts after a later language
    /// change.
    /// </summary>
    void Localization()
    {
        string[] local = GI.GetComponent<GlobalParameters>().Lng;
        Lng_Sprite.sprite = GI.GetComponent<GlobalParameters>().Lng_Sprite;
        NP_TExt.text = local[1];
        OP_Text.text = local[5];
        SP_Text.text = local[31];
        SPas_Text.text = local[4];
        Cut_Text.text = local[38];
        ToPDF_Text.text = local[46];
        LNGText.text = local[47];
        Units_Text.text = local[48];
        Exit_Text.text = local[51];
        Devise_Text.text = local[52];
        FromMe_Text.text = local[50];
    }

    public void SaveClick()
    {
        // With a current file name it saves straight to ActivePath joined with that name; with
        // none it falls back to the Save As dialog.
        if(GP.ActiveFile != null && GP.ActiveFile != string.Empty)
        {
            GI.GetComponent<IOScript>().SaveFile(Path.Combine(GP.ActivePath,GP.ActiveFile));
        }
        else
        {
            GI.GetComponent<WindowsManager>().ChangeWindow(Constants.SAVE_AS_FILE_DIALOG);
        }
    }


}
