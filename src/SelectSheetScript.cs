/*
 * Manages a window that lists the available cut-sheet sizes as toggle rows, lets the user add or
 * delete sizes, and hands the chosen size to the parent ParametersScript. Each row and its two
 * texts get indexed names ("sheet i", "sheetsl i", "sheetsw i"), and OKClick, DelClick, AddClick
 * and SaveState find the rows again only through those names with GameObject.Find. Start hides the
 * menu and spawns an on-screen keyboard, which OnDestroy removes again. Start then either rebuilds
 * the rows from saved state or draws them from GP.Sheets. OKClick writes the edited list back when
 * changeFlag is set and passes the checked size to ChangeSheetSize.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

/// <summary>
/// Менеджер окна выбора раскройного листа
/// </summary>
public class SelectSheetScript : MonoBehaviour 
{
	[SerializeField]
	private Text Title;
	[SerializeField]
	private Text Select;
	[SerializeField]
	private Text Cancel;
	[SerializeField]
	private Text Length;
	[SerializeField]
	private Text Width;
	[SerializeField]
	private Text AddLength;
	[SerializeField]
	private Text AddWidth;
	[SerializeField]
	private GameObject RowPrefab;
	[SerializeField]
	private GameObject RowContainer;

	private GameObject GI;
	private GameObject Keyb;
	private GlobalParameters GP;
	/// <summary>
	/// Holds the list taken from GP.Sheets in Start; AddClick and DelClick change it, and DrawRows
	/// reads it.
	/// </summary>
	private List<Sheet>Sheets;
	private GameObject SelectedEditText;
	/// <summary>
	/// Set by AddClick after a new sheet is added; it tells OKClick to rebuild GP.Sheets from the
	/// row texts.
	/// </summary>
	private bool changeFlag;
	private WindowsManager WM;

	void Start () 
	{
		gameObject.name = "ChangeSheet";
		GI = GameObject.Find ("GI");
		GP = GI.GetComponent<GlobalParameters> ();
		WM = GI.GetComponent<WindowsManager> ();
		Localization ();
		Keyb = Instantiate(WM.Active_KeybPrefab);
		Sheets = GP.Sheets;
		WM.OnOffMenu (false);
		WM.OffSelected ();
		if (WM.ReloadWindow) {
			LoadState ();
		} else {
			DrawRows ();
		}
	}

	/// <summary>
	/// рисует список раскройных листов
	/// </summary>
	private void DrawRows(){
		int childCount = RowContainer.transform.childCount;
		for (int i = 0; i < childCount; i++) {  
			// DestroyImmediate removes the child at once, so on each pass index 0 holds the next
			// remaining row.
			DestroyImmediate (RowContainer.transform.GetChild(0).gameObject);
		}			
		for(int i = 0; i < Sheets.Count; i++)
		{ 
			GameObject GO = Instantiate(RowPrefab);
			GO.transform.SetParent(RowContainer.transform, false);
			GO.name = "sheet " + i;
			GO.GetComponent<Toggle>().group = RowContainer.GetComponent<ToggleGroup>();
			GO.GetComponent<Toggle>().isOn = false;
			// The text found here belongs to the row just instantiated, because the texts of
			// earlier rows were already renamed; renaming this one keeps the next Find from
			// returning it again.
			GameObject GOObj = GameObject.Find("_SSRLengthText");
			GOObj.name = "sheetsl "+ i;
			GOObj.GetComponent<Text>().text = Sheets[i]._length;
			GOObj = GameObject.Find("_SSRWidthText");
			GOObj.name = "sheetsw "+ i;
			GOObj.GetComponent<Text>().text = Sheets[i]._width;
			// The row whose length and width equal the order's current sheet size starts checked,
			// and the ToggleGroup keeps other rows from being checked alongside it.
			if (GP.order.parameters._ListLength.Equals (Sheets [i]._length) && GP.order.parameters._ListWidth.Equals (Sheets [i]._width)) {
				GO.GetComponent<Toggle> ().isOn = true;
			}
		}	
	}

	/// <summary>
	/// Локализует текстовые значения.
	/// </summary>
	private void Localization(){
		string[] language = GP.Lng;
		Title.text = language [42];
		Select.text = language [10];
		Cancel.text = language [9];
		Length.text = language [40];
		Width.text = language [41];
	}

	/// <summary>
	/// Нажатие Ок 
	/// </summary>
	public void OKClick(){
		string selectedLength = null;
		string selectedWidth = null;
		int childCount = RowContainer.transform.childCount;
		if (changeFlag) {
			// Rebuilds the list from the row texts in row order, so the stored list matches what
			// is on screen.
			List<Sheet> Sheets = new List<Sheet> ();
			for (int i = 0; i < childCount; i++) {
				Sheet sheet = new Sheet ();
				sheet._length = GameObject.Find ("sheetsl " + i).GetComponent<Text> ().text; 
				sheet._width = GameObject.Find ("sheetsw " + i).GetComponent<Text> ().text; 
				Sheets.Add (sheet);
			}
			GP.Sheets = Sheets;
		}
		for (int i = 0; i < childCount; i++) {
			if (GameObject.Find ("sheet " + i).GetComponent<Toggle> ().isOn) {
				selectedLength = GameObject.Find ("sheetsl " + i).GetComponent<Text> ().text;
				selectedWidth = GameObject.Find ("sheetsw " + i).GetComponent<Text> ().text;
				// Setting i to childCount ends the loop at the first checked row; if no row is
				// checked, both values stay null when passed on.
				i = childCount;				
			}
		}
		GetComponentInParent<ParametersScript>().ChangeSheetSize (selectedLength, selectedWidth);
		DestroyImmediate (gameObject);
	}

	/// <summary>
	/// Нажатие Cancel 
	/// </summary>
	public void CancelClick(){
		// Tells the parent that the sheets window is closed and restores its keyboard before this
		// window is destroyed.
		GetComponentInParent<ParametersScript> ().SheetsWindowIsShow = false;
		GetComponentInParent<ParametersScript> ().KeybInstantiate ();
		DestroyImmediate (this.gameObject);
	}

	/// <summary>
	/// удаляет раскройны лист
	/// </summary>
	public void DelClick(){
		string selectedLength = string.Empty;
		string selectedWidth = string.Empty;
		int childCount = RowContainer.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			if (GameObject.Find ("sheet " + i).GetComponent<Toggle> ().isOn) {
				selectedLength = GameObject.Find ("sheetsl " + i).GetComponent<Text> ().text;
				selectedWidth = GameObject.Find ("sheetsw " + i).GetComponent<Text> ().text;
				i = childCount;				
			}
		}
		// Setting i past Count ends the loop after the first sheet whose length and width both
		// match; DrawRows then rebuilds the rows from the shortened list.
		for (int i = 0; i < Sheets.Count; i++) {
			if (selectedLength.Equals(Sheets[i]._length) && selectedWidth.Equals(Sheets[i]._width)) {
				Sheets.RemoveAt(i);
				i = Sheets.Count + 1;
			}
		}
		DrawRows();
	}
	public void ArrowClick(int arrow){
	}

	/// <summary>
	/// Moves input focus between the two add fields, from length to width and from width back to
	/// length; if any other field or no field is selected, it does nothing.
	/// </summary>
	public void NextEditText(){
		if (WM.SelectedEditText != null) {
			if (WM.SelectedEditText.name.Equals (AddLength.name)) {
				WM.OnSelected (AddWidth.name);
			} else if (WM.SelectedEditText.name.Equals (AddWidth.name)) {
				WM.OnSelected (AddLength.name);
			}
		}
	}

	/// <summary>
	/// Добавляет раскройный лист в список
	/// </summary>
	public void AddClick(){
		bool canAdd = true;
		bool checkLength = true;
		bool checkWidth = true;
		// Each field is checked with MyUtils.CheckString against the order's units and
		// MAX_LENGTH_LIMIT, and a field whose result is not SIZE_OK turns red.
		if (MyUtils.CheckString (AddLength.text, GP.order.parameters.Units, Constants.MAX_LENGTH_LIMIT) != Constants.SIZE_OK) {
			AddLength.color = Color.red;
			checkLength = false;
		} else {
			AddLength.color = Color.black;
		}
		if (MyUtils.CheckString (AddWidth.text, GP.order.parameters.Units, Constants.MAX_LENGTH_LIMIT) != Constants.SIZE_OK) {
			AddWidth.color = Color.red;
			checkWidth = false;
		} else {
			AddWidth.color = Color.black;
		}
		if (checkLength) {
			if (checkWidth) {
				// A size already present in the rows is not added again, but both fields are still
				// cleared; for example, entering an existing length and width pair only empties
				// the inputs.
				for (int i = 0; i < RowContainer.transform.childCount; i++) {
					if (AddLength.text.Equals (GameObject.Find ("sheetsl " + i).GetComponent<Text> ().text) && AddWidth.text.Equals (GameObject.Find ("sheetsw " + i).GetComponent<Text> ().text)) {
						canAdd = false;
					}
				}
				if (canAdd) {
					Sheet sheet = new Sheet ();
					sheet._length = AddLength.text;
					sheet._width = AddWidth.text;
					Sheets.Add (sheet);
					DrawRows ();
					changeFlag = true;
				}
				AddLength.text = string.Empty;
				AddWidth.text = string.Empty;
				WM.OffSelected ();
			} else {
				// Focus goes to the first failing field, checking length before width, so the user
				// can correct it.
				WM.OnSelected (AddWidth.name);
			}
		} else {
			WM.OnSelected (AddLength.name);
		}

	}

	/// <summary>
	/// Undoes what Start set up: it clears the selection, shows the menu again and removes the
	/// keyboard instance.
	/// </summary>
	void OnDestroy(){
		WM.OffSelected ();
		WM.OnOffMenu (true);
		DestroyImmediate (Keyb);
	}

	/// <summary>
	/// сохранение состояния окна
	/// </summary>
	public void SaveState(){
		// The array holds the two header texts, then the row count, then a length and width pair
		// for each row; for example, 2 rows give 2*2+3 = 7 entries.
		WM.Sets_State_Sheets = new string[RowContainer.transform.childCount *2 + 3];
		WM.Sets_State_Sheets [0] = Length.text;
		WM.Sets_State_Sheets [1] = Width.text;
		WM.Sets_State_Sheets [2] = RowContainer.transform.childCount.ToString ();
		int index = 3;
		for (int i = 0; i < RowContainer.transform.childCount; i++) {
			WM.Sets_State_Sheets [index] = GameObject.Find ("sheetsl " + i).GetComponent<Text> ().text; 
			index++;
			WM.Sets_State_Sheets [index] = GameObject.Find ("sheetsw " + i).GetComponent<Text> ().text;
			index++;
		}			
	}

	/// <summary>
	/// Возобновляет состояние окна.
	/// </summary>
	public void LoadState(){
		int childCount = RowContainer.transform.childCount;
		for (int i = 0; i < childCount; i++) {  
			DestroyImmediate (RowContainer.transform.GetChild(0).gameObject);
		}
		Length.text = WM.Sets_State_Sheets[0];
		Width.text = WM.Sets_State_Sheets[1];
		// Reads the row count from entry 2 and the row texts from entry 3 onward in pairs,
		// matching the layout SaveState writes.
		int row = int.Parse (WM.Sets_State_Sheets[2]);
		int index = 3;
		for(int i = 0; i < row; i++)
		{ 
			GameObject GO = Instantiate(RowPrefab);
			GO.transform.SetParent(RowContainer.transform, false);
			GO.name = "sheet " + i;
			GO.GetComponent<Toggle>().group = RowContainer.GetComponent<ToggleGroup>();
			GO.GetComponent<Toggle>().isOn = false;
			GameObject GOObj = GameObject.Find("_SSRLengthText");
			GOObj.name = "sheetsl "+ i;
			GOObj.GetComponent<Text>().text = WM.Sets_State_Sheets[index];
			index++;
			GOObj = GameObject.Find("_SSRWidthText");
			GOObj.name = "sheetsw "+ i;
			GOObj.GetComponent<Text>().text = WM.Sets_State_Sheets[index];
			index++;
			if (GP.order.parameters._ListLength.Equals (Sheets [i]._length) && GP.order.parameters._ListWidth.Equals (Sheets [i]._width)) {
				GO.GetComponent<Toggle> ().isOn = true;
			}
		}	
	}
}
