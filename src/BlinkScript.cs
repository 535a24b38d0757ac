/*
 * Blinks a UI Image between colors bl and wh while selected, and restores wh once it is
 * deselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkScript : MonoBehaviour
{
    public bool selected = false;
    float elapsed = 0f;
    public Color bl;
    public Color wh;

    void FixedUpdate()
    {
        if (selected)
        {
            elapsed += Time.deltaTime;
            if (elapsed > 0.5)
            {
                // Every half second of accumulated time the color flips, and any color other than
                // wh turns to wh.
                if (gameObject.GetComponent<Image>().color == wh) gameObject.GetComponent<Image>().color = bl;
                else gameObject.GetComponent<Image>().color = wh;

                elapsed = 0f;
            }
        }
        else
        {
            if (gameObject.GetComponent<Image>().color == bl) gameObject.GetComponent<Image>().color = wh;
        }
    }
}
