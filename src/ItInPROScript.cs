/*
 * A modal that attaches itself to WindowsManager.Fon on Start, sizes itself to FonRect and turns
 * the menu off while it is open. CancelClick and ADClick both turn the menu back on before
 * destroying the window, and ADClick first opens a store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItInPROScript : MonoBehaviour
{
	[SerializeField] private Text Header;
	[SerializeField] private Text OKButton;
	[SerializeField] private Text CancelButton;
	[SerializeField] private Image ADButton;
	private GlobalParameters GP;
	private WindowsManager WM;
    void Start()
    {
		GameObject GI = GameObject.Find("GI");
		gameObject.transform.SetParent(GI.GetComponent<WindowsManager>().Fon.transform, false);
		gameObject.GetComponent<RectTransform>().localPosition = GameObject.Find("Fon").GetComponent<RectTransform>().localPosition;
		Rect FonParam = GI.GetComponent<WindowsManager>().FonRect;
		// Zero insets from the parent's left and top edges give the window FonRect's size at the
		// parent's top-left corner. For example, an 800x600 FonRect gives an 800x600 window.
		gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, FonParam.width);
		gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, FonParam.height);
		GP = GI.GetComponent<GlobalParameters>();
		GI.GetComponent<WindowsManager>().OnOffMenu(false);
		Localization();
	}
	private void Localization()
	{
		Header.text = GP.Lng[29];
		CancelButton.text = GP.Lng[9];
		ADButton.sprite = GP.AD_Sprite;
	}

	public void CancelClick()
	{
		GameObject.Find("GI").GetComponent<WindowsManager>().OnOffMenu(true);
		DestroyImmediate(this.gameObject);
	}
	public void ADClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.braretra.sketchcutpro" );
		GameObject.Find("GI").GetComponent<WindowsManager>().OnOffMenu(true);
		DestroyImmediate(this.gameObject);
	}
}
