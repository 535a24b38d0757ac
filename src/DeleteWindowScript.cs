/*
 * Confirmation dialog for deleting the file or folder chosen in the shared GlobalParameters on the
 * "GI" object, where selected is 1 for a file and 2 for a folder. Start places it under the Canvas
 * at the "Fon" panel's position, fills the localized texts and shows the chosen name. OKClick
 * deletes that item under ActivePath through IOScript. Both buttons then redraw whichever dialog
 * WindowsManager reports as active, and destroy this window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DeleteWindowScript : MonoBehaviour
{
    GameObject GI;
    IOScript ioScript;
    GlobalParameters GP;
    public Text Title;
    public Text Message;
    public Text FName;
    public Text OKButton;
    public Text DelButton;

    WindowsManager WM;
    // Use this for initialization
    void Start()
    {
        // Passing false for worldPositionStays keeps the prefab's local layout when it is moved
        // under the Canvas.
        gameObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
        gameObject.GetComponent<RectTransform>().localPosition = GameObject.Find("Fon").GetComponent<RectTransform>().localPosition;
        GI = GameObject.Find("GI");
        ioScript = GI.GetComponent<IOScript>();
        GP = GI.GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        // Localization blanks FName, so it has to run before the name is filled in below; any
        // selected value other than 1 or 2 leaves the name blank.
        Localization();
        if (GP.selected == 1)
        {
            FName.text = GP.SelectedFile;
        }
        else if (GP.selected == 2)
        {
            FName.text = GP.SelectedFolder;
        }
    }

    public void OKClick()
    {
        Debug.Log("OKCLICK");
        if (GP.selected == 1)
        {
            ioScript.DeleteFile(Path.Combine(GP.ActivePath, GP.SelectedFile));
        }
        else if (GP.selected == 2)
        {
            ioScript.DeleteFolder(Path.Combine(GP.ActivePath, GP.SelectedFolder));
        }
        // The redraw runs before this window is destroyed, so the listing behind it is rebuilt
        // from ActivePath after the deletion.
        ReDrawWindow();
        DestroyImmediate(gameObject);
    }

    public void CancelClick()
    {
        ReDrawWindow();
        DestroyImmediate(gameObject);
    }

    void ReDrawWindow()
    {
        switch (WM.ActiveWindow)
        {
            case (int)WindowsManager.Win.SAVE_AS:
                {
                    GameObject.Find("NewFileDialog").GetComponent<NewDialogScript>().DrawWindow(GP.ActivePath);
                    break;
                }
            case (int)WindowsManager.Win.POST_ORDER:
                {
                    GameObject.Find("PDFDialog").GetComponent<PDF_DialogScript>().DrawWindow(GP.ActivePath);
                    break;
                }
            default:
                {
                    GameObject.Find("NewFileDialog").GetComponent<NewDialogScript>().DrawWindow(GP.ActivePath);
                    break;
                }
        }
    }

    void Localization()
    {
        Title.text = GP.Lng[6];
        Message.text = GP.Lng[7];
        FName.text = string.Empty;
        OKButton.text = GP.Lng[8];
        DelButton.text = GP.Lng[9];
    }
}
