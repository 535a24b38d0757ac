/*
 * Handles a click on the folder-up entry. Every click clears the selected file, and in the default
 * dialog it also clears the info panel. On a double click, the enclosing dialog is redrawn at the
 * parent of gp.ActivePath. The parent is the text before the last directory separator, but when
 * that separator is also the first one it is kept, so a root path stays a root. The double-click
 * window comes from gp.ClickDelay.
 */
using UnityEngine;
using UnityEngine.UI;

public class FolderUpClickScript : MonoBehaviour
{
    private GlobalParameters gp;
    float clicked = 0f;
    float clicktime = 0f;
    float clickdelay;
    private WindowsManager WM;

    // Start is called before the first frame update
    void Start()
    {
        gp = GameObject.Find("GI").GetComponent<GlobalParameters>();
        // The delay is read once in Start, so later changes to gp.ClickDelay are not seen by this
        // entry.
        clickdelay = gp.ClickDelay;
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
    }

    public void onClick(){
        gp.SelectedFile = string.Empty;

        if (DoubleClick()) {
            switch(WM.ActiveWindow) 
            {
                default:
                    NewDialogScript NDS = gameObject.GetComponentInParent<NewDialogScript>();
                    // With "\" as the separator, "C:\Docs\Work" has different first and last
                    // separators and gives "C:\Docs". "C:\Docs" has only one separator, so the +1
                    // keeps it and gives "C:\", and "C:\" stays "C:\". A path with no separator
                    // gives an empty string.
                    if (gp.ActivePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) != gp.ActivePath.IndexOf(System.IO.Path.DirectorySeparatorChar))
                        NDS.DrawWindow(gp.ActivePath.Substring(0, gp.ActivePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)));
                    else NDS.DrawWindow(gp.ActivePath.Substring(0, gp.ActivePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1));
                    NDS.DrawInfoPanel(null);
                    break;

                case WindowsManager.WindowType.PDFDIALOG:
                    PDF_DialogScript PDFS = gameObject.GetComponentInParent<PDF_DialogScript>();
                    // This is the same parent computation as the default case, passed to the PDF
                    // dialog instead.
                    if (gp.ActivePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) != gp.ActivePath.IndexOf(System.IO.Path.DirectorySeparatorChar))
                        PDFS.DrawWindow(gp.ActivePath.Substring(0, gp.ActivePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)));
                    else PDFS.DrawWindow(gp.ActivePath.Substring(0, gp.ActivePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1));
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
    /// Two clicks within clickdelay count as a double click; a slow second click counts as a new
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
