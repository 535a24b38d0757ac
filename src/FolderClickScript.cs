/*
 * Handles a click on a folder row. It stores the folder name as the selection in GlobalParameters,
 * with selected set to 2, and clears the selected file. A double click opens that folder in the
 * enclosing dialog by joining its name to gp.ActivePath. In the default dialog, every click also
 * clears the info panel, but the PDF dialog reacts only to double clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class FolderClickScript : MonoBehaviour
{
    private GlobalParameters gp;
    float clicked = 0f;
    float clicktime = 0f;
    float clickdelay;
    string _name;
    private WindowsManager WM;
    
    // Start is called before the first frame update
    void Start()
    {
        gp = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        // The delay is read once, so later changes to gp.ClickDelay do not affect rows that have
        // already started.
        clickdelay = gp.ClickDelay;
    }

    public void onClick(){
        // Selecting a folder clears the file selection; the open project stays active.
        gp.SelectedFile = string.Empty;
        _name = gameObject.GetComponentInChildren<Text>().text;
        gp.SelectedFolder = _name;
        gp.selected = 2;

        if (DoubleClick()) {
            switch(WM.ActiveWindow) 
            {
                default:
                    NewDialogScript NDS = gameObject.GetComponentInParent<NewDialogScript>();
                    // With "\" as the separator, an ActivePath of "C:\Docs" and a folder "Work"
                    // open "C:\Docs\Work".
                    NDS.DrawWindow(System.IO.Path.Combine(gp.ActivePath, _name));
                    NDS.DrawInfoPanel(null);
                    break;

                case WindowsManager.WindowType.PDFDIALOG:
                    PDF_DialogScript PDFS = gameObject.GetComponentInParent<PDF_DialogScript>();
                    PDFS.DrawWindow(System.IO.Path.Combine(gp.ActivePath, _name));
                    break;

            }
        } else {
            switch(WM.ActiveWindow) 
            {
                default:
                    NewDialogScript NDS = gameObject.GetComponentInParent<NewDialogScript>();
                    NDS.DrawInfoPanel(null);
                    break;

                case WindowsManager.WindowType.PDFDIALOG:
                    break;                
            }
        }
    }

    /// <summary>
    /// Two clicks within clickdelay count as a double click; a late second click counts as a new
    /// first click.
    /// </summary>
    bool DoubleClick()
    {
        clicked += 1f;
        if (clicked == 1f) clicktime = Time.time;

        if (clicked > 1f && Time.time - clicktime < clickdelay) {
            clicked = 0f;
            clicktime = 0f;
            return true;
        } else if (clicked > 1f) { clicked = 1f; clicktime = Time.time; }

        return false;
    }
}
