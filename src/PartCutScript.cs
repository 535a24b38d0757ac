/*
 * Drives one clickable image standing for a placed copy of a part. Each click cycles the image
 * through three states and writes that copy's Cutted flag into the shared order, taken from the
 * GlobalParameters component on the object named GI. Start looks up the shared length and width
 * texts and the edge and slot images by their scene names. onDraw sets the starting state from the
 * order, and each ONClick applies the current state and then advances Cut. The texts and edge
 * images are shared, so the green state fills them with this part's details and the other two
 * states clear them.
 */
using UnityEngine;

public class PartCutScript : MonoBehaviour
{
    /// <summary>
    /// Cut is the state the next click applies: 0 selects (green, details shown), 1 marks cut
    /// (grey), 2 resets (white). It wraps back to 0 after 2.
    /// </summary>
    public int Cut;
    /// <summary>
    /// ONClick indexes order.Parts and that part's Coords with iPart and coPart, not with onDraw's
    /// arguments. onDraw never sets them, so they have to name the same entry onDraw was given.
    /// </summary>
    public int iPart;
    public int coPart;
    Color stColor;
    Order order;
    UnityEngine.UI.Text LText;
    UnityEngine.UI.Text WText;
    [SerializeField] UnityEngine.Sprite line;
    [SerializeField] UnityEngine.Sprite shtrih;
    [SerializeField] UnityEngine.Sprite slot;
    [SerializeField] UnityEngine.Sprite pp;
    [SerializeField] UnityEngine.UI.Image PP;
    UnityEngine.UI.Image L1Edge;
    UnityEngine.UI.Image L2Edge;
    UnityEngine.UI.Image W1Edge;
    UnityEngine.UI.Image W2Edge;
    UnityEngine.UI.Image SlotL1;
    UnityEngine.UI.Image SlotL2;
    UnityEngine.UI.Image SlotW1;
    UnityEngine.UI.Image SlotW2;
    /// <summary>
    /// GameObject.Find returns null when no active object has the name, and GetComponent on that
    /// throws. These lookups therefore need every named object present and active when Start runs.
    /// </summary>
    void Start()
    {
        LText = GameObject.Find("CutLengthText").GetComponent<UnityEngine.UI.Text>();
        WText = GameObject.Find("CutWidthText").GetComponent<UnityEngine.UI.Text>();
        L1Edge = GameObject.Find("EdgingL1").GetComponent<UnityEngine.UI.Image>();
        L2Edge = GameObject.Find("EdgingL2").GetComponent<UnityEngine.UI.Image>();
        W1Edge = GameObject.Find("EdgingW1").GetComponent<UnityEngine.UI.Image>();
        W2Edge = GameObject.Find("EdgingW2").GetComponent<UnityEngine.UI.Image>();
        SlotL1 = GameObject.Find("SlotsL1").GetComponent<UnityEngine.UI.Image>();
        SlotL2 = GameObject.Find("SlotsL2").GetComponent<UnityEngine.UI.Image>();
        SlotW1 = GameObject.Find("SlotsW1").GetComponent<UnityEngine.UI.Image>();
        SlotW2 = GameObject.Find("SlotsW2").GetComponent<UnityEngine.UI.Image>();
        order = GameObject.Find("GI").GetComponent<GlobalParameters>().order;
    }
    /// <summary>
    /// Re-reads order itself, so it works even if called before Start. A copy already marked Cutted
    /// is drawn grey and Cut jumps to 2, so its first click resets it to white and clears the flag.
    /// </summary>
    public void onDraw(int id, int co)
    {
        order = GameObject.Find("GI").GetComponent<GlobalParameters>().order;
        if (order.Parts[id].Coords[co].Cutted)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().color = Color.grey;
            Cut = 2;
        }
        if (order.Parts[id].PP)
        {
            // Keeps the image's RGB and only sets alpha to 1, making the PP image opaque with the
            // pp sprite.
            Color clr = PP.color;
            clr.a = 1f;
            PP.color = clr;
            PP.sprite = pp;
        }
    }
    /// <summary>
    /// Trace from Cut = 0. Click one shows green with details, sets Cutted false and Cut 1. Click
    /// two turns grey, sets Cutted true and Cut 2. Click three turns white, sets Cutted false and
    /// Cut 0.
    /// </summary>
    public void ONClick()
    {
        switch (Cut)
        {
            case 0:
                gameObject.GetComponent<UnityEngine.UI.Image>().color = Color.green;
                order.Parts[iPart].Coords[coPart].Cutted = false;
                LText.text = order.Parts[iPart]._length;
                WText.text = order.Parts[iPart]._width;

                // ELength codes: 0 none, 1 line on L1, 2 line on both, 3 shtrih on L1, 4 shtrih on
                // both, 5 line on L1 and shtrih on L2. A value outside 0–5 matches no case and
                // leaves the sprites as they were.
                switch (order.Parts[iPart].ELength)
                {
                    case 0:
                        L1Edge.sprite = null;
                        L2Edge.sprite = null;
                        break;
                    case 1:
                        L1Edge.sprite = line;
                        L2Edge.sprite = null;
                        break;
                    case 2:
                        L1Edge.sprite = line;
                        L2Edge.sprite = line;
                        break;
                    case 3:
                        L1Edge.sprite = shtrih;
                        L2Edge.sprite = null;
                        break;
                    case 4:
                        L1Edge.sprite = shtrih;
                        L2Edge.sprite = shtrih;
                        break;
                    case 5:
                        L1Edge.sprite = line;
                        L2Edge.sprite = shtrih;
                        break;
                }
                // Same coding as ELength, applied to the W1 and W2 images.
                switch (order.Parts[iPart].EWidth)
                {
                    case 0:
                        W1Edge.sprite = null;
                        W2Edge.sprite = null;
                        break;
                    case 1:
                        W1Edge.sprite = line;
                        W2Edge.sprite = null;
                        break;
                    case 2:
                        W1Edge.sprite = line;
                        W2Edge.sprite = line;
                        break;
                    case 3:
                        W1Edge.sprite = shtrih;
                        W2Edge.sprite = null;
                        break;
                    case 4:
                        W1Edge.sprite = shtrih;
                        W2Edge.sprite = shtrih;
                        break;
                    case 5:
                        W1Edge.sprite = line;
                        W2Edge.sprite = shtrih;
                        break;
                }
                // Slot codes: 0 none, 1 slot on the first side, 2 slot on both. Any other value
                // leaves the sprites unchanged; ESlotsWidth below follows the same coding.
                switch (order.Parts[iPart].ESlotsLength)
                {
                    case 0:
                        SlotL1.sprite = null;
                        SlotL2.sprite = null;
                        break;
                    case 1:
                        SlotL1.sprite = slot;
                        SlotL2.sprite = null;
                        break;
                    case 2:
                        SlotL1.sprite = slot;
                        SlotL2.sprite = slot;
                        break;
                }
                switch (order.Parts[iPart].ESlotsWidth)
                {
                    case 0:
                        SlotW1.sprite = null;
                        SlotW2.sprite = null;
                        break;
                    case 1:
                        SlotW1.sprite = slot;
                        SlotW2.sprite = null;
                        break;
                    case 2:
                        SlotW1.sprite = slot;
                        SlotW2.sprite = slot;
                        break;
                }
                break;
            // Clears the shared texts and images so they stop showing this part's details.
            case 1:
                gameObject.GetComponent<UnityEngine.UI.Image>().color = Color.gray;
                order.Parts[iPart].Coords[coPart].Cutted = true;
                LText.text = string.Empty;
                WText.text = string.Empty;
                L1Edge.sprite = null;
                L2Edge.sprite = null;
                W1Edge.sprite = null;
                W2Edge.sprite = null;
                SlotL1.sprite = null;
                SlotL2.sprite = null;
                SlotW1.sprite = null;
                SlotW2.sprite = null;
                break;
            // Differs from case 1 only in the white colour and in Cutted being false.
            case 2:
                gameObject.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                order.Parts[iPart].Coords[coPart].Cutted = false;
                LText.text = string.Empty;
                WText.text = string.Empty;
                L1Edge.sprite = null;
                L2Edge.sprite = null;
                W1Edge.sprite = null;
                W2Edge.sprite = null;
                SlotL1.sprite = null;
                SlotL2.sprite = null;
                SlotW1.sprite = null;
                SlotW2.sprite = null;
                break;
        }
        // Advancing after the switch makes the next click apply the following state, and the wrap
        // keeps Cut within 0–2.
        Cut++;
        if (Cut >= 3) Cut = 0;
    }
    void Update()
    {

    }
}
