/*
 * Reports a click on a UI element to the window manager by the element's name. In the parts and
 * snips windows, it also highlights the row numbered by the digits at the end of that name. The
 * scan starts at the first digit and parses everything from there to the end of the name.
 */
using UnityEngine;

public class EditTextSelect : MonoBehaviour
{
    private WindowsManager WM;

    // Start is called before the first frame update
    void Start()
    {
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
    }

    public void OnClick() {
        Debug.Log("Click " + gameObject.name);

        // WM is fetched again here so that a click arriving while WM is still null can still reach
        // the manager.
        if (WM == null) {
            WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        }

        WM.OnSelected(gameObject.name);

        switch (WM.ActiveWindow) {
            case WindowsManager.WindowType.PARTS: {
                int index = -1;
                // Finds the index of the first digit, and setting i to the length ends the loop.
                // For "Row12", index becomes 3 and row 12 is highlighted.
                for (int i = 0; i < gameObject.name.Length; i++) {
                    if (gameObject.name[i] >= '0' && gameObject.name[i] <= '9') {
                        index = i;
                        i = gameObject.name.Length;
                    } else {
                        index = -1;
                    }
                }

                // An index of -1 (no digit) or 0 (the name starts with a digit) skips the
                // highlight.
                if (index > 0) {
                    gameObject.GetComponentInParent<PartsWindowScript>().HighLightRow(int.Parse(gameObject.name.Substring(index)));
                }
                break;
            }

            case WindowsManager.WindowType.SNIPS: {
                // This is the same digit scan as in the PARTS case, but the row goes to
                // SnipsWindowScript.
                int index = -1;
                for (int i = 0; i < gameObject.name.Length; i++) {
                    if (gameObject.name[i] >= '0' && gameObject.name[i] <= '9') {
                        index = i;
                        i = gameObject.name.Length;
                    } else {
                        index = -1;
                    }
                }

                if (index > 0) {
                    gameObject.GetComponentInParent<SnipsWindowScript>().HighLightRow(int.Parse(gameObject.name.Substring(index)));
                }
                break;
            }
        }
    }
}
