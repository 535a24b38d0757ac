/*
 * Handles a click on a drive entry in a file dialog by passing the entry's label text to
 * DrawWindow on the dialog script above it in the hierarchy. The active window type picks that
 * script: the PDF dialog gets PDF_DialogScript, and every other type gets NewDialogScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrivePrefabScript : MonoBehaviour
{
    private GlobalParameters gp;
    private WindowsManager WM;

    // Start is called before the first frame update
    void Start()
    {
        gp = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
    }

    public void OnClick()
    {
        switch (WM.ActiveWindow)
        {
            default:
                gameObject.GetComponentInParent<NewDialogScript>().DrawWindow(gameObject.GetComponentInChildren<Text>().text);
                break;

            case WindowsManager.WindowType.PDFDIALOG:
                gameObject.GetComponentInParent<PDF_DialogScript>().DrawWindow(gameObject.GetComponentInChildren<Text>().text);
                break;
        }
    }
}
