/*
 * Turns two groups of four edge toggles, one for the length sides and one for the width sides,
 * into an edge code and two preview sprites. It also turns two pairs of slot toggles into slot
 * counts. _OnClick and SlotsClick are the toggle handlers: each recomputes its public integers
 * and, once the parent EdgingWindowScript reports Drawed, calls its ReadEdgesAndSlots so the
 * parent picks up the new values. EditON switches every toggle's interactivity at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class EdgesChangeScript : MonoBehaviour
{
    public Image L1Image;
    public Image L2Image;
    public Image W1Image;
    public Image W2Image;

    public Toggle L11;
    public Toggle L12;
    public Toggle L21;
    public Toggle L22;
    public Toggle W11;
    public Toggle W12;
    public Toggle W21;
    public Toggle W22;
    public Toggle SL1;
    public Toggle SL2;
    public Toggle SW1;
    public Toggle SW2;

    public Sprite line;
    public Sprite shtrih;

    /// <summary>
    /// Codes set by _OnClick, matching the sprites it shows: 2 is line and line, 4 is shtrih and
    /// shtrih, 1 is line alone, 3 is shtrih alone, 5 is line and shtrih, and 0 shows neither.
    /// </summary>
    public int ELength = 0;
    public int EWidth = 0;
    /// <summary>
    /// Each slot value is the number of toggles switched on in its pair, from 0 to 2.
    /// </summary>
    public int ESlotsLength = 0;
    public int ESlotsWidth = 0;

    public void _OnClick()
    {
        // The first matching test wins. With L11 and L22 on and L12 and L21 off, both pair tests
        // fail. The single-line test fails because L22 is on, and the single-shtrih test fails
        // because L11 is on, so the result is code 5. With L11 and L21 on and the others off, the
        // single-line test already matches, giving code 1.
        if (L11.isOn == true && L12.isOn == true)
        {
            L1Image.sprite = line;
            L2Image.sprite = line;
            ELength = 2;
        }
        else if (L21.isOn == true && L22.isOn == true)
        {
            L1Image.sprite = shtrih;
            L2Image.sprite = shtrih;
            ELength = 4;
        }
        else if ((L11.isOn == true && L12.isOn == false && L22.isOn == false) || (L12.isOn == true && L11.isOn == false && L21.isOn == false))
        {
            L1Image.sprite = line;
            L2Image.sprite = null;
            ELength = 1;
        }
        else if ((L21.isOn == true && L12.isOn == false && L22.isOn == false) || (L22.isOn == true && L11.isOn == false && L21.isOn == false))
        {
            L1Image.sprite = shtrih;
            L2Image.sprite = null;
            ELength = 3;
        }
        else if ((L11.isOn == true && L22.isOn == true) || (L21.isOn == true && L12.isOn == true))
        {
            L1Image.sprite = line;
            L2Image.sprite = shtrih;
            ELength = 5;
        }
        else
        {
            L1Image.sprite = null;
            L2Image.sprite = null;
            ELength = 0;
        }
        //--------- ШИРИНА
        if (W11.isOn == true && W12.isOn == true)
        {
            W1Image.sprite = line;
            W2Image.sprite = line;
            EWidth = 2;
        }
        else if (W21.isOn == true && W22.isOn == true)
        {
            W1Image.sprite = shtrih;
            W2Image.sprite = shtrih;
            EWidth = 4;
        }
        else if ((W11.isOn == true && W12.isOn == false && W22.isOn == false) || (W12.isOn == true && W11.isOn == false && W21.isOn == false))
        {
            W1Image.sprite = line;
            W2Image.sprite = null;
            EWidth = 1;
        }
        else if ((W21.isOn == true && W12.isOn == false && W22.isOn == false) || (W22.isOn == true && W11.isOn == false && W21.isOn == false))
        {
            W1Image.sprite = shtrih;
            W2Image.sprite = null;
            EWidth = 3;
        }
        else if ((W11.isOn == true && W22.isOn == true) || (W21.isOn == true && W12.isOn == true))
        {
            W1Image.sprite = line;
            W2Image.sprite = shtrih;
            EWidth = 5;
        }
        else
        {
            W1Image.sprite = null;
            W2Image.sprite = null;
            EWidth = 0;
        }

        // Before the parent window is drawn, a change only updates the fields here, and the parent
        // reads them later.
        if (gameObject.GetComponentInParent<EdgingWindowScript>().Drawed) { gameObject.GetComponentInParent<EdgingWindowScript>().ReadEdgesAndSlots(); }
    }

    public void SlotsClick()
    {
        // The two toggles count the same way, so either one on by itself gives 1.
        if (SL1.isOn == false && SL2.isOn == false)
        {
            ESlotsLength = 0;
        }
        else if ((SL1.isOn == true && SL2.isOn == false) || (SL1.isOn == false && SL2.isOn == true))
        {
            ESlotsLength = 1;
        }
        else if (SL1.isOn == true && SL2.isOn == true)
        {
            ESlotsLength = 2;
        }
        if (SW1.isOn == false && SW2.isOn == false)
        {
            ESlotsWidth = 0;
        }
        else if ((SW1.isOn == true && SW2.isOn == false) || (SW1.isOn == false && SW2.isOn == true))
        {
            ESlotsWidth = 1;
        }
        else if (SW1.isOn == true && SW2.isOn == true)
        {
            ESlotsWidth = 2;
        }
        if (gameObject.GetComponentInParent<EdgingWindowScript>().Drawed) { gameObject.GetComponentInParent<EdgingWindowScript>().ReadEdgesAndSlots(); }
    }

    /// <summary>
    /// Passing false locks all twelve toggles so the stored values can't be changed, and passing
    /// true unlocks them.
    /// </summary>
    public void EditON(bool edit)
    {
        L11.interactable = edit;
        L12.interactable = edit;
        L21.interactable = edit;
        L22.interactable = edit;
        W11.interactable = edit;
        W12.interactable = edit;
        W21.interactable = edit;
        W22.interactable = edit;
        SL1.interactable = edit;
        SL2.interactable = edit;
        SW1.interactable = edit;
        SW2.interactable = edit;


    }

}
