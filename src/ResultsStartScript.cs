/*
 * Shows a window where the user picks the layout algorithm and sees a warning about edits made
 * since the last calculation. Start docks the window full-size under the "Fon" object and
 * preselects the toggle that matches the order's stored algorithm. It then fills the captions and
 * the warning from GlobalParameters. OKClick stores the chosen algorithm, rebuilds the order's
 * maps through MyUtils.GetMaps, redraws the results window when that window is active and clears
 * the order's change flags, while CancelClick only redraws. Both handlers then destroy the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Менеджер расчетного окна.
/// </summary>
public class ResultsStartScript : MonoBehaviour 
{
	[SerializeField]
	private Text Header;
	[SerializeField]
	private Text Warning;
	[SerializeField]
	private Text LengthWay;
	[SerializeField]
	private Text WidthWay;
	[SerializeField]
	private Text OptWay;
	[SerializeField]
	private Text OKButText;
	[SerializeField]
	private Text CancelButText;
	[SerializeField]
	private Toggle LToggle;
	[SerializeField]
	private Toggle WToggle;
	[SerializeField]
	private Toggle OToggle;
	private GlobalParameters GP;
	private bool flagChange;
	private void Start () 
	{
		gameObject.name = "Results_Start";
		GameObject Fon = GameObject.Find ("Fon");
		Rect rect = Fon.GetComponent<RectTransform>().rect;
		gameObject.transform.SetParent(Fon.transform, false);
		// Zero insets from the left and top edges, together with the parent's full width and
		// height, make the window cover all of "Fon".
		gameObject.GetComponent<RectTransform> ().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, rect.width);
		gameObject.GetComponent<RectTransform> ().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, rect.height);			
		GP = GameObject.Find ("GI").GetComponent<GlobalParameters> ();

		switch(GP.order.parameters.Algoritm)
		{
		case Constants.ALGORITM_LENGTH: LToggle.isOn = true;
			break;
		case Constants.ALGORITM_WIDTH: WToggle.isOn = true;
			break;
		case Constants.ALGORITM_OPT: OToggle.isOn = true;
			break;
		// An unrecognised stored algorithm value preselects the length option.
		default:
			LToggle.isOn = true;
			break;
		}
		Localization ();
	}

	private void Localization(){
		GP = GameObject.Find ("GI").GetComponent<GlobalParameters> ();
		string[] language = GP.Lng;
		Header.text = language [36];
		LengthWay.text = language [71];
		WidthWay.text = language [72];
		OptWay.text = language [73];
		OKButText.text = language [53];
		CancelButText.text = language [9];
		string warning = string.Empty;
		// Each change flag adds its own line to the warning and sets flagChange, which OKClick
		// reads later.
		if (GP.order.ChangeParameters) {
			warning += language [145] + "\n";
			flagChange = true;
		}
		if (GP.order.ChangeParts) {
			warning += language [146] + "\n";
			flagChange = true;
		}
		if (GP.order.ChangeSnips) {
			warning += language [147] + "\n";
			flagChange = true;
		}
		// The unplaced-parts message replaces the text rather than adding to it, and it appears
		// only when no change flag was set; for example, 8 parts placed out of 10 with no edits
		// shows just this message.
		if (!flagChange && GP.order.PartsPlased < GP.order.PartsCount) {
			warning = language [148];
		}
		Warning.text = warning;
	}

	/// <summary>
	/// Обработчик OK кнопки
	/// </summary>
	public void OKClick(){
		WindowsManager WM = GameObject.Find ("GI").GetComponent<WindowsManager>();
		if(LToggle.isOn){
			GP.order.parameters.Algoritm = Constants.ALGORITM_LENGTH;
		}else if(WToggle.isOn){
			GP.order.parameters.Algoritm = Constants.ALGORITM_WIDTH;
		}else if(OToggle.isOn){
			GP.order.parameters.Algoritm = Constants.ALGORITM_OPT;
		}
		GP.order.parameters.SnipsCutFirst = true;
		if (flagChange) {
			GP.order = MyUtils.GetMaps(GP.order.parameters.Algoritm, GP.order, true);
		} else {
			GP.order = MyUtils.GetMaps(GP.order.parameters.Algoritm, GP.order, true);
		}
		int window = WM.ActiveWindow;
		switch (window) {
		case Constants.RESULT_WINDOW:
			GameObject.Find ("ResultsWindow").GetComponentInParent<ResultWindowScript> ().DrawResult_();
			break;
		default:
			break;
		}
		// The flags are cleared only after the maps are rebuilt, so the next time this window
		// opens it warns only about newer edits.
		GP.order.ChangeParameters = false;
		GP.order.ChangeParts = false;
		GP.order.ChangeSnips = false;
		DestroyImmediate (this.gameObject);
	}


	/// <summary>
	/// Обработчик CaNCEL кнопки
	/// </summary> 
	public void CancelClick(){
		WindowsManager WM = GameObject.Find ("GI").GetComponent<WindowsManager>();
		int window = WM.ActiveWindow;
		switch (window) {
		case Constants.RESULT_WINDOW:
			Debug.Log ("Results Window  - Results Start Cancel");
			GameObject.Find ("ResultsWindow").GetComponentInParent<ResultWindowScript> ().DrawResult_();
			break;
		default:
			break;
		}
		DestroyImmediate (this.gameObject);
	}
}
