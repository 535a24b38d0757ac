/*
 * Start fills the promo window's texts from GP.Lng and its image from GP.AD_Sprite. GoToPRO opens
 * a store page, and CloseWindow asks the WindowsManager on "GI" to show the file menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPROScript : MonoBehaviour
{
	[SerializeField] private Text text1;
	[SerializeField] private Text text2;
	[SerializeField] private Text text3;
	[SerializeField] private Text ButtonClose;
	[SerializeField] private Image MyAdImage;
	private GlobalParameters GP;
	private WindowsManager WM;
    void Start()
    {
		GameObject GI = GameObject.Find("GI");
		GP = GI.GetComponent<GlobalParameters>();
		WM = GI.GetComponent<WindowsManager>();
		text1.text = GP.Lng[89];
		text2.text = GP.Lng[90];
		text3.text = GP.Lng[91];
		ButtonClose.text = GP.Lng[27];
		MyAdImage.sprite = GP.AD_Sprite;

	}
	public void GoToPRO()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.braretra.sketchcutpro" );
	}
	public void CloseWindow()
	{
		WM.ShowWindow(Constants.FILE_MENU);
	}
}
