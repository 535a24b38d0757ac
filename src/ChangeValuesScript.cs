/*
 * Swaps the texts of the Length and Width labels on OnClick, keeping one in a temporary copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeValuesScript : MonoBehaviour {
    [SerializeField]
    private Text Length;
    [SerializeField]
    private Text Width;

    public void OnClick()
    {
        string length = Length.text;
        Length.text = Width.text;
        Width.text = length;
    }
}
