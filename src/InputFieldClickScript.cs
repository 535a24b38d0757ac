/*
 * Selection handler for input fields. On select it clears any earlier highlight held by
 * WindowsManager and, in the parts window, highlights the field's row. On the next FixedUpdate it
 * moves the caret to the end of the text. The public inFocus flag follows select and deselect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputFieldClickScript : MonoBehaviour, ISelectHandler
{
    WindowsManager WM;
    bool selected = false;
    public bool inFocus = false;
    // Use this for initialization
    void Start()
    {
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (WM.SelectedEditText != null || WM.SelectedInputField != null || WM.SelectedCheckBox != null)
        {
            WM.OffSelected();
        }
        int win = WM.ActiveWindow;
        switch (win)
        {
            case Constants.PARTS_WINDOW:
                {
                    // The row number is the part of the object's name from its first digit to the
                    // end. For "Length12", sPos is 6 and the row is 12. A name that starts with a
                    // digit or has no digits is skipped, and the digits must run to the end of the
                    // name, otherwise int.Parse throws.
                    int sPos = -1;
                    for (int i = 0; i < gameObject.name.Length; i++)
                    {
                        if (gameObject.name[i] >= '0' && gameObject.name[i] <= '9')
                        {
                            sPos = i;
                            i = gameObject.name.Length;
                        }
                        else
                        {
                            sPos = -1;
                        }
                    }
                    if (sPos > 0)
                    {
                        gameObject.transform.parent.GetComponent<Image>().color = WM.hColor;
                        WM.SelectedInputField = gameObject;
                        gameObject.GetComponentInParent<PartsWindowScript>().HighLightRow(int.Parse(gameObject.name.Substring(sPos)));
                    }

                    break;
                }
        }
        selected = true;
        inFocus = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        inFocus = false;
    }

    void FixedUpdate()
    {
        if (selected)
        {
            // Runs once per selection, on the first fixed step after it, because selected is
            // cleared here.
            gameObject.GetComponent<InputField>().MoveTextEnd(true);
            selected = false;
        }
    }
}
