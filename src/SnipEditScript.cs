/*
 * Handles clicks on one cut piece in the editor so that two neighbouring pieces can be chosen for
 * combining. The two chosen pieces are kept in EditorWindowScript's SnipFirstView and
 * SnipSecondView, which every piece's script shares. EditCombineButton is enabled when a second
 * piece is chosen and disabled when that piece is released. IS is the piece's index into the
 * order's NSnips, whose positions and sizes decide whether two pieces touch. Selection is shown by
 * recolouring the piece's background and texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Менеджер части раскроя в окне редактора.
/// </summary>
public class SnipEditScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public Image Fon;
	[SerializeField]
	private Text LText;
	[SerializeField]
	private Text WText;
	public bool Ready; //выделенна для перетаскивания
	public bool Selected; //выдлелена для вращения
	private GameObject SheetContainer;
	private GameObject PartContainer;
	private GameObject EditWindow;
	private GameObject PartsScroll;
	private GameObject SnipFirstView;
	private GameObject SnipSecondView;
	private Button CombineButton;
	private Order o;
	public int IS;
	private bool PEnter;

	void Start () 
	{ 		
		gameObject.GetComponent<Image> ().color = Color.gray;
		o = GameObject.Find ("GI").GetComponent<GlobalParameters>().order;
		SheetContainer = GameObject.Find ("EditSheetsContainer");
		PartContainer = GameObject.Find ("EditPartsContainer");
		EditWindow = GameObject.Find ("EditorWindow");
		PartsScroll = GameObject.Find ("EditPartsScroll");
	}

	public void OnPointerEnter(PointerEventData data)
	{
	}
	public void OnPointerExit(PointerEventData eventData)
	{
	}

	void Update () {
	}

	/// <summary>
	/// Выделяет/снимает выделение snip
	/// </summary>
	/// <param name="snip">Snip.</param>
	/// <param name="select">If set to <c>true</c> select.</param>
	private void SelectSnip(GameObject snip, bool select){
		// Works through the given piece's own script, so it can also recolour the other selected
		// piece; a selected piece gets a red background with white text, and an unselected one
		// gets the reverse.
		if (select) {
			snip.GetComponent<SnipEditScript>().Fon.color = Color.red;
			snip.GetComponent<SnipEditScript> ().LText.color = Color.white; 
			snip.GetComponent<SnipEditScript> ().WText.color = Color.white;
		} else {
			snip.GetComponent<SnipEditScript>().Fon.color = Color.white;
			snip.GetComponent<SnipEditScript> ().LText.color = Color.red; 
			snip.GetComponent<SnipEditScript> ().WText.color = Color.red;
		}
	}

	/// <summary>
	/// Обработчик нажатия для деталей
	/// Выделяет/снимает выделение snip, готовит их к общему заказу если они рядом друг с другом
	/// </summary>
	/// <param name="data">Data.</param>
	public void OnPointerClick(PointerEventData data)
	{
		// The part of the name after its first four characters is the suffix shared with the
		// piece's child objects; for example, a suffix of "7" looks up "snipFon7".
		string suffix = gameObject.name.Substring (4, gameObject.name.Length - 4);
		if (Fon == null) {
			Fon = GameObject.Find ("snipFon" + suffix).GetComponent<Image> ();
		}
		if (LText == null) {
			LText = GameObject.Find ("lengthsnipText" + suffix).GetComponent<Text> ();
		}
		if (WText == null) {
			WText = GameObject.Find ("widthsnipText" + suffix).GetComponent<Text> ();
		}
		if (CombineButton == null) {
			CombineButton = GameObject.Find ("EditCombineButton").GetComponent<Button> ();
		}
		SnipFirstView = EditWindow.GetComponent<EditorWindowScript> ().SnipFirstView;
		SnipSecondView = EditWindow.GetComponent<EditorWindowScript> ().SnipSecondView;
		// Clicking when there is no first piece makes this piece the first; clicking the first
		// piece again releases it along with any second piece.
		if (SnipFirstView == null) {
			EditWindow.GetComponent<EditorWindowScript> ().SnipFirstView = gameObject;
			SelectSnip (gameObject, true);
		} else if (SnipFirstView == gameObject) {
			EditWindow.GetComponent<EditorWindowScript> ().SnipFirstView = null;
			SelectSnip (gameObject, false);
			if (SnipSecondView != null) {
				SelectSnip (SnipSecondView, false);
				EditWindow.GetComponent<EditorWindowScript> ().SnipSecondView = null;
				CombineButton.interactable = false;
			}
		}else if (SnipSecondView == gameObject) {
			SelectSnip (SnipSecondView, false);
			EditWindow.GetComponent<EditorWindowScript> ().SnipSecondView = null;
			CombineButton.interactable = false;
		}else if (SnipSecondView == null || SnipSecondView != gameObject) {
			bool AttachFlag = false;
			int i1 = SnipFirstView.GetComponent<SnipEditScript> ().IS;
			int i2 = IS;
			int snip1_x = o.NSnips [i1].X;
			int snip1_y = o.NSnips [i1].Y;
			int snip1_l = o.NSnips [i1].Length_mm;
			int snip1_w = o.NSnips [i1].Width_mm;
			int snip2_x = o.NSnips [i2].X;
			int snip2_y = o.NSnips [i2].Y;
			int snip2_l = o.NSnips [i2].Length_mm;
			int snip2_w = o.NSnips [i2].Width_mm;
			int blade = o.parameters.Blade;
			// Two pieces touch when one edge lies exactly one blade width from the facing edge and
			// their spans overlap along that edge. For example, with blade 4, piece 2 at y 0 with
			// width 300 and piece 1 at y 304, the check passes, and x ranges of 0 to 500 and 400
			// to 600 overlap, so the flag is set.
			if (snip1_y == snip2_y + snip2_w + blade && snip1_x + snip1_l > snip2_x && snip1_x < snip2_x + snip2_l) { //верх
				AttachFlag = true;
			}
			if (snip2_y == snip1_y + snip1_w + blade && snip1_x + snip1_l > snip2_x && snip1_x < snip2_x + snip2_l) {  //низ
				AttachFlag = true;
			}
			if (snip1_x == snip2_x + snip2_l + blade && snip1_y + snip1_w > snip2_y && snip1_y < snip2_y + snip2_w) {  //право
				AttachFlag = true;
			}
			if (snip2_x == snip1_x + snip1_l + blade && snip1_y + snip1_w > snip2_y && snip1_y < snip2_y + snip2_w) {  //лево
				AttachFlag = true;
			}
			// A piece that does not touch the first leaves the selection unchanged.
			if (AttachFlag) {
				// Выбирает вторую деталь
				if (SnipSecondView == null) {
					SelectSnip (gameObject, true);
					EditWindow.GetComponent<EditorWindowScript> ().SnipSecondView = gameObject;
					CombineButton.interactable = true;
				}else{
					SelectSnip (SnipSecondView, false);
					EditWindow.GetComponent<EditorWindowScript> ().SnipSecondView = null;
					SelectSnip (gameObject, true);
					EditWindow.GetComponent<EditorWindowScript> ().SnipSecondView = gameObject;
					CombineButton.interactable = true;
				}
			}
		}
	}
}
