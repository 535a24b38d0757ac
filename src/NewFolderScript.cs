/*
 * Shows a small window that asks for a folder name, creates that folder through IOScript and then
 * redraws the file dialog that opened it. On Start it moves itself under the Canvas at LeftMenu's
 * position, gets the shared components from the GI object and sets its label texts. OK and Cancel
 * both redraw the dialog chosen by WindowsManager.ActiveWindow at GP.ActivePath, then destroy this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewFolderScript : MonoBehaviour
{
    GameObject GI;
    IOScript ioScript;
    GlobalParameters GP;
    public Text Title;
    public Text Message;
    public Text FName;
    public Text OKButton;
    public Text CancelButton;
    WindowsManager WM;

	
	void Start()
    {
        // Passing false keeps the local transform values, so the localPosition set on the next
        // line is relative to the Canvas.
        gameObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
        gameObject.GetComponent<RectTransform>().localPosition = GameObject.Find("LeftMenu").GetComponent<RectTransform>().localPosition;
        GI = GameObject.Find("GI");
        ioScript = GI.GetComponent<IOScript>();
        GP = GI.GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        Localization();
        // Focuses the InputField that owns FName so typing can start at once.
        FName.GetComponentInParent<InputField>().Select();
        
	}
    public void OKClick()
    {
        // If the name is empty or CheckFolder returns true, nothing happens and the window stays
        // open.
        if (FName.text != string.Empty && ioScript.CheckFolder(FName.text) == false)
        {
            ioScript.CreateFolder(FName.text);
            Debug.Log("new folder ok    WM.ActiveWindow = " + WM.ActiveWindow);
            switch (WM.ActiveWindow)
            {
                // Any ActiveWindow other than EXPORT_PDF_DIALOG is treated as the new-file dialog,
                // and the redraw lists the new folder.
                default: GameObject.Find("NewFileDialog").GetComponent<NewDialogScript>().DrawWindow(GP.ActivePath); break;
                case Constants.EXPORT_PDF_DIALOG: GameObject.Find("PDFDialog").GetComponent<PDF_DialogScript>().DrawWindow(GP.ActivePath); break;
            }
            DestroyImmediate(gameObject);
        }
    }
    public void CancelClick()
    {
        switch (WM.ActiveWindow)
        {
            default: GameObject.Find("NewFileDialog").GetComponent<NewDialogScript>().DrawWindow(GP.ActivePath); break;
            case Constants.EXPORT_PDF_DIALOG: GameObject.Find("PDFDialog").GetComponent<PDF_DialogScript>().DrawWindow(GP.ActivePath); break;
        }
        DestroyImmediate(gameObject);
    }
    private void Localization()
    {
        Title.text = GP.Lng[22];
        Message.text = GP.Lng[23];
        OKButton.text = GP.Lng[21];
        CancelButton.text = GP.Lng[9];
    }

}
