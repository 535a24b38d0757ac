/*
 * Handles a click on a file row. It records the row's file name as the selected file in the shared
 * GlobalParameters and passes it to SelectFile on the enclosing dialog, chosen by the active
 * window type. DoubleClick runs on every click, so its counters advance, but both of its branches
 * make the same SelectFile call.
 */
using UnityEngine;
using UnityEngine.UI;

public class FileClickScript : MonoBehaviour
{   
    private GameObject GI;
    public Image FileRowFon;
    public Text FileNameUI;
    private GlobalParameters GP;
    private IOScript io;
    private float clicked = 0f;
    private float clicktime = 0f;
    /// <summary>
    /// A fixed half-second window, unlike the folder rows, which read gp.ClickDelay.
    /// </summary>
    private float clickdelay = 0.5f;
    private bool isSelected;
    private WindowsManager WM;

    // Start is called before the first frame update
    void Start()
    {
        GI = GameObject.Find("GI");
        GP = GI.GetComponent<GlobalParameters>();
        io = GI.GetComponent<IOScript>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
    }

    public void onClick(){
        // A value of 1 marks a file selection, while the folder handler sets 2.
        GP.selected = 1;
        GP.SelectedFile = FileNameUI.text;

        if (DoubleClick()) {
            switch(WM.ActiveWindow) 
            {
                default:
                    NewDialogScript NDS = gameObject.GetComponentInParent<NewDialogScript>();
                    NDS.SelectFile(FileNameUI.text);
                    break;

                case WindowsManager.WindowType.PDFDIALOG:
                    PDF_DialogScript PDFS = gameObject.GetComponentInParent<PDF_DialogScript>();
                    PDFS.SelectFile(FileNameUI.text);
                    break;

            }
        } else {
            switch(WM.ActiveWindow) 
            {
                default:
                    NewDialogScript NDS = gameObject.GetComponentInParent<NewDialogScript>();
                    NDS.SelectFile(FileNameUI.text);
                    break;

                case WindowsManager.WindowType.PDFDIALOG:
                    PDF_DialogScript PDFS = gameObject.GetComponentInParent<PDF_DialogScript>();
                    PDFS.SelectFile(FileNameUI.text);
                    break;                
            }
        }
    }

    /// <summary>
    /// Counts clicks against the time of the first one. A second click within clickdelay returns
    /// true and resets both fields. A late second click leaves clicked at 2, and the next click
    /// only resets the count. For example, with clicks at 0s, 1s, 1.2s and 1.3s, the 1.2s click
    /// clears the count and the 1.3s click becomes a new first click.
    /// </summary>
    bool DoubleClick()
    {
        clicked += 1f;
        if (clicked == 1f) clicktime = Time.time;

        if (clicked > 1f && Time.time - clicktime < clickdelay) {
            clicked = 0f;
            clicktime = 0f;
            return true;
        } else if (clicked > 2f) clicked = 0f;

        return false;
    }
}
