/*
 * Builds the edge-banding and slot editor for every part of the current order and turns the
 * choices into total lengths. Start creates an on-screen keyboard, localizes the labels and calls
 * DrawWindow. DrawWindow takes each row's codes from the parts, or from the flat WM.Edging_State
 * array that SaveState filled when WindowsManager.ReloadWindow is set. Each row's
 * EdgesChangeScript holds four codes. ReadEdgesAndSlots copies them into the parts, sums the
 * banding of each type and the slot length, and stores the slot settings. Rows are found by the
 * names DrawWindow gives them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class EdgingWindowScript : MonoBehaviour 
{
	[SerializeField]
	private Text WindowTitle;
	[SerializeField]
	private Text T1Title;
	[SerializeField]
	private Text T1Type;
	[SerializeField]
	private Text T1Length;
	[SerializeField]
	private Text T1Units;
	[SerializeField]
	private Text T2Title;
	[SerializeField]
	private Text T2Type;
	[SerializeField]
	private Text T2Lenght;
	[SerializeField]
	private Text T2Units;
	[SerializeField]
	private Text SlotsTitle;
	[SerializeField]
	private Text SlotsLenght;
	[SerializeField]
	private Text SlotsUnits;
	[SerializeField]
	private Text SlotsOffsetTitle;
	[SerializeField]
	private Text SlotsWidthTitle;
	[SerializeField]
	private Text SlotsDeepTitle;

	[SerializeField]
	private Text SlotsOffsetIF;
	[SerializeField]
	private Text SlotsWidthIF;
	[SerializeField]
	private Text SlotsDeepIF;

	[SerializeField]
	private Text PartsTitleT;
	[SerializeField]
	private Text LengthTitleT;
	[SerializeField]
	private Text WidthTitleT;
	[SerializeField]
	private Text TypeTitleT;
	[SerializeField]
	private Text SlotsTitleT;

	private GlobalParameters GP;
	private WindowsManager WM;

	public int RowCount;
	/// <summary>
	/// Per DrawWindow, lineSprite marks an edge banded with the first type and shtrihSprite an edge
	/// banded with the second.
	/// </summary>
	public Sprite lineSprite;
	public Sprite shtrihSprite;

	[SerializeField]
	private GameObject Container;
	[SerializeField]
	private GameObject RowPrefab;

	private GameObject Keyb;

	/// <summary>
	/// Set to true once DrawWindow has built the rows.
	/// </summary>
	public bool Drawed=false;

	/// <summary>
	/// Localized strings cached by Localization; _length and _width label each row's slot texts,
	/// and _units follows the order's unit setting.
	/// </summary>
	private string _length;
	private string _width;
	private string _editOn;
	private string _editOff;
	private string _units;

	void Start()
	{
		GP=GameObject.Find ("GI").GetComponent<GlobalParameters> ();
		WM=GameObject.Find ("GI").GetComponent<WindowsManager> ();
		name = "EdgingWindow";
		// This keyboard instance lives as long as the window, and OnDestroy removes it.
		Keyb = Instantiate (WM.Active_KeybPrefab);
		Localization ();
		if (WM.ReloadWindow) 
		{
			DrawWindow (true);
		}
		else 
		{
			DrawWindow (false);
		}
	}

	void Localization()
	{
		// GP is looked up again here, so Localization works even if it runs before Start has
		// assigned the field.
		GP=GameObject.Find ("GI").GetComponent<GlobalParameters> ();
		_length = GP.Lng [40];
		_width = GP.Lng [41];
		_editOn = GP.Lng [110];
		_editOff = GP.Lng [111];
		// Any unit value other than UNITS_MM gets the second label, which matches the
		// ConverMMtoFeets branch in ReadEdgesAndSlots.
		if (GP.order.parameters.Units == Constants.UNITS_MM) 
		{
			_units = GP.Lng [83];
		} 
		else 
		{
			_units =  GP.Lng [84];
		}

		WindowTitle.text = GP.Lng [35];
		T1Title.text = GP.order.parameters.Edging1Note;
		T1Type.text = GP.order.parameters.Edging1;
		T2Title.text = GP.order.parameters.Edging2Note;
		T2Type.text = GP.order.parameters.Edging2;
		T1Units.text = _units;
		T2Units.text = _units;
		SlotsUnits.text = _units;

		SlotsTitle.text = GP.Lng [120];
		SlotsOffsetTitle.text = GP.Lng [121]+":";
		SlotsWidthTitle.text = GP.Lng [41]+":";
		SlotsDeepTitle.text = GP.Lng [122]+":";

		PartsTitleT.text = GP.Lng [33];
		LengthTitleT.text = GP.Lng [40];
		WidthTitleT.text = GP.Lng [41];
		TypeTitleT.text = GP.Lng [123];
		SlotsTitleT.text = GP.Lng [120];
	}

	void DrawWindow(bool Redraw)
	{
	
		// The child count is captured in i before any row is destroyed. Child 0 is destroyed each
		// time because DestroyImmediate removes it at once and shifts the rest down, so
		// GetChild(j) would skip rows and run past the end.
		for (int i = Container.transform.childCount, j = 0; j < i; j++)
			DestroyImmediate (Container.transform.GetChild(0).gameObject);
		List<Part> parts = GP.order.Parts;
		// k is the base index of this part's four entries in WM.Edging_State, in the order
		// ELength, EWidth, ESlotsLength, ESlotsWidth; for example, part 2 uses indices 8 to 11.
		int k = 0;
		for (int j = 0; j < parts.Count; j++) 
		{
			GameObject OnceRow = Instantiate (RowPrefab);
			OnceRow.transform.SetParent (Container.transform, false);
			OnceRow.GetComponent<RectTransform> ().localPosition = new Vector3(0,0,0);

			OnceRow.name = "EdgesRow" + j;

			// The new row's cells still carry their prefab names, so Find returns them. Renaming
			// each one with the suffix j straight after means the next row's Find cannot reach
			// this row's objects. Find sees only active objects, so these cells must be active
			// when the row is created.
			GameObject NCell = GameObject.Find ("NPartInRow");
			GameObject NameCell = GameObject.Find ("NamePartInRow");
			GameObject LengthCell = GameObject.Find ("LengthPartInRow");
			GameObject WidthCell = GameObject.Find ("WidthPartInRow");
			GameObject AmountCell = GameObject.Find ("AmountPartInRow");

			NCell.name = "Edges_N"+j;
			NameCell.name = "Edges_Name" + j;
			LengthCell.name = "EdgesLength"+j;
			WidthCell.name = "EdgesWidth_" + j;
			AmountCell.name = "EdgesAmount" + j;

			NCell.GetComponent<Text> ().text = string.Empty + parts[j].Npart+".";
			NameCell.GetComponent<Text> ().text = parts[j].Name;
			LengthCell.GetComponent<Text> ().text = parts[j]._length;
			WidthCell.GetComponent<Text> ().text = parts[j]._width;
			AmountCell.GetComponent<Text>().text = string.Empty + parts [j].Amount;

			GameObject LImage1 = GameObject.Find ("LengthImage1");
			GameObject LImage2 = GameObject.Find ("LengthImage2");
			GameObject WImage1 = GameObject.Find ("WidthImage1");
			GameObject WImage2 = GameObject.Find ("WidthImage2");

			LImage1.name = "LImage1"+j;
			LImage2.name = "LImage2"+j;
			WImage1.name = "WImage1"+j;
			WImage2.name = "WImage2"+j;



			// By the switch below, the LT1x and WT1x toggles are set for the first banding type
			// and LT2x and WT2x for the second; the last digit picks the first or second edge.
			GameObject LT11 = GameObject.Find ("CBType1Length1");
			GameObject LT12 = GameObject.Find ("CBType1Length2");
			GameObject LT21 = GameObject.Find ("CBType2Length1");
			GameObject LT22 = GameObject.Find ("CBType2Length2");
			GameObject WT11 = GameObject.Find ("CBType1Width_1");
			GameObject WT12 = GameObject.Find ("CBType1Width_2");
			GameObject WT21 = GameObject.Find ("CBType2Width_1");
			GameObject WT22 = GameObject.Find ("CBType2Width_2");

			LT11.name = "CBLType11_" + j;
			LT12.name = "CBLType12_" + j;
			LT21.name = "CBLType21_" + j;
			LT22.name = "CBLType22_" + j;
			WT11.name = "CBWType11_" + j;
			WT12.name = "CBWType12_" + j;
			WT21.name = "CBWType21_" + j;
			WT22.name = "CBWType22_" + j;


			GameObject SL1 = GameObject.Find ("CBSlotsLength1");
			GameObject SL2 = GameObject.Find ("CBSlotsLength2");
			GameObject SW1 = GameObject.Find ("CBSlotsWidth1");
			GameObject SW2 = GameObject.Find ("CBSlotsWidth2");

			SL1.name = "CBSlotsL1" + j;
			SL2.name = "CBSlotsL2" + j;
			SW1.name = "CBSlotsW1" + j;
			SW2.name = "CBSlotsW2" + j;

			GameObject SLL = GameObject.Find ("SlotsLengthText_");
				SLL.name = "SlotsLengthText_" + j;
				SLL.GetComponent<Text> ().text = _length;
			GameObject SLW = GameObject.Find ("SlotsWidthText_");
				SLW.name = "SlotsWidthText_" + j;
				SLW.GetComponent<Text> ().text = _width;
			
			int lengthEdge;
			// On a reload the code that SaveState captured is replayed; otherwise the part's
			// stored ELength is used.
			if (Redraw) 
			{
				lengthEdge = WM.Edging_State [k];
			} 
			else 
			{
				lengthEdge = parts [j].ELength;
			}
			// Edge codes: 0 means no banding, 1 one edge of type 1, 2 two edges of type 1, 3 one
			// edge of type 2, 4 two edges of type 2, and 5 one edge of each type. Images, toggles
			// and the row script's ELength are set to match. A value outside 0 to 5 hits no case
			// and leaves the row as it was instantiated.
			switch (lengthEdge) 
			{
			case 0: 
				LImage1.GetComponent<Image> ().sprite = null;
				LImage2.GetComponent<Image> ().sprite = null;
				LT11.GetComponent<Toggle> ().isOn = false;
				LT12.GetComponent<Toggle> ().isOn = false;
				LT21.GetComponent<Toggle> ().isOn = false;
				LT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().ELength = 0;
				break;
			case 1: 
				LImage1.GetComponent<Image> ().sprite = lineSprite;
				LImage2.GetComponent<Image> ().sprite = null;
				LT11.GetComponent<Toggle> ().isOn = true;
				LT12.GetComponent<Toggle> ().isOn = false;
				LT21.GetComponent<Toggle> ().isOn = false;
				LT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().ELength = 1;
				break;
			case 2: 
				LImage1.GetComponent<Image> ().sprite = lineSprite;
				LImage2.GetComponent<Image> ().sprite = lineSprite;
				LT11.GetComponent<Toggle> ().isOn = true;
				LT12.GetComponent<Toggle> ().isOn = true;
				LT21.GetComponent<Toggle> ().isOn = false;
				LT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().ELength = 2;
				break;
			case 3: 
				LImage1.GetComponent<Image> ().sprite = shtrihSprite;
				LImage2.GetComponent<Image> ().sprite = null;
				LT11.GetComponent<Toggle> ().isOn = false;
				LT12.GetComponent<Toggle> ().isOn = false;
				LT21.GetComponent<Toggle> ().isOn = true;
				LT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().ELength = 3;
				break;
			case 4: 
				LImage1.GetComponent<Image> ().sprite = shtrihSprite;
				LImage2.GetComponent<Image> ().sprite = shtrihSprite;
				LT11.GetComponent<Toggle> ().isOn = false;
				LT12.GetComponent<Toggle> ().isOn = false;
				LT21.GetComponent<Toggle> ().isOn = true;
				LT22.GetComponent<Toggle> ().isOn = true;
				OnceRow.GetComponent<EdgesChangeScript> ().ELength = 4;
				break;
			case 5: 
				LImage1.GetComponent<Image> ().sprite = lineSprite;
				LImage2.GetComponent<Image> ().sprite = shtrihSprite;
				LT11.GetComponent<Toggle> ().isOn = true;
				LT12.GetComponent<Toggle> ().isOn = false;
				LT21.GetComponent<Toggle> ().isOn = false;
				LT22.GetComponent<Toggle> ().isOn = true;
				OnceRow.GetComponent<EdgesChangeScript> ().ELength = 5;
				break;
			}
				
			int widthEdge;
			if (Redraw) 
			{
				widthEdge = WM.Edging_State [k+1];
			} 
			else 
			{
				widthEdge = parts [j].EWidth;
			}
			// Uses the same code table as the length side, applied to the width images and toggles
			// and to EWidth.
			switch (widthEdge) 
			{
			case 0: 
				WImage1.GetComponent<Image> ().sprite = null;
				WImage2.GetComponent<Image> ().sprite = null;
				WT11.GetComponent<Toggle> ().isOn = false;
				WT12.GetComponent<Toggle> ().isOn = false;
				WT21.GetComponent<Toggle> ().isOn = false;
				WT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().EWidth = 0;
				break;
			case 1: 
				WImage1.GetComponent<Image> ().sprite = lineSprite;
				WImage2.GetComponent<Image> ().sprite = null;
				WT11.GetComponent<Toggle> ().isOn = true;
				WT12.GetComponent<Toggle> ().isOn = false;
				WT21.GetComponent<Toggle> ().isOn = false;
				WT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().EWidth = 1;
				break;
			case 2: 
				Debug.Log ("2");
				WImage1.GetComponent<Image> ().sprite = lineSprite;
				WImage2.GetComponent<Image> ().sprite = lineSprite;
				WT11.GetComponent<Toggle> ().isOn = true;
				WT12.GetComponent<Toggle> ().isOn = true;
				WT21.GetComponent<Toggle> ().isOn = false;
				WT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().EWidth = 2;
				break;
			case 3: 
				WImage1.GetComponent<Image> ().sprite = shtrihSprite;
				WImage2.GetComponent<Image> ().sprite = null;
				WT11.GetComponent<Toggle> ().isOn = false;
				WT12.GetComponent<Toggle> ().isOn = false;
				WT21.GetComponent<Toggle> ().isOn = true;
				WT22.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().EWidth = 3;
				break;
			case 4: 
				WImage1.GetComponent<Image> ().sprite = shtrihSprite;
				WImage2.GetComponent<Image> ().sprite = shtrihSprite;
				WT11.GetComponent<Toggle> ().isOn = false;
				WT12.GetComponent<Toggle> ().isOn = false;
				WT21.GetComponent<Toggle> ().isOn = true;
				WT22.GetComponent<Toggle> ().isOn = true;
				OnceRow.GetComponent<EdgesChangeScript> ().EWidth = 4;
				break;
			case 5: 
				WImage1.GetComponent<Image> ().sprite = lineSprite;
				WImage2.GetComponent<Image> ().sprite = shtrihSprite;
				WT11.GetComponent<Toggle> ().isOn = true;
				WT12.GetComponent<Toggle> ().isOn = false;
				WT21.GetComponent<Toggle> ().isOn = false;
				WT22.GetComponent<Toggle> ().isOn = true;
				OnceRow.GetComponent<EdgesChangeScript> ().EWidth = 5;
				break;
			}
				
			int lengthSlots;
			if (Redraw) 
			{
				lengthSlots = WM.Edging_State [k+2];
			} 
			else 
			{
				lengthSlots = parts [j].ESlotsLength;
			}
			// A slot code is the number of slotted edges on the length side, 0, 1 or 2; any other
			// value leaves the toggles and ESlotsLength untouched.
			switch (lengthSlots) 
			{
			case 0: 
				SL1.GetComponent<Toggle> ().isOn = false;
				SL2.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().ESlotsLength = 0;
				break;
			case 1: 
				SL1.GetComponent<Toggle> ().isOn = true;
				SL2.GetComponent<Toggle> ().isOn = false;
				OnceRow.GetComponent<EdgesChangeScript> ().ESlotsLength = 1;
				break;
			case 2: 
				SL1.GetComponent<Toggle> ().isOn = true;
				SL2.GetComponent<Toggle> ().isOn = true;
				OnceRow.GetComponent<EdgesChangeScript> ().ESlotsLength = 2;
				break;
			}
				
				int widthSlots;
				if (Redraw) 
				{
					widthSlots = WM.Edging_State [k+3];
				} 
				else 
				{
					widthSlots = parts [j].ESlotsWidth;
				}
				// Uses the same slot codes for the width side and ESlotsWidth.
				switch (widthSlots) 
				{
				case 0: 
					SW1.GetComponent<Toggle> ().isOn = false;
					SW2.GetComponent<Toggle> ().isOn = false;
					OnceRow.GetComponent<EdgesChangeScript> ().ESlotsWidth = 0;
					break;
				case 1: 
					SW1.GetComponent<Toggle> ().isOn = true;
					SW2.GetComponent<Toggle> ().isOn = false;
					OnceRow.GetComponent<EdgesChangeScript> ().ESlotsWidth = 1;
					break;
				case 2: 
					SW1.GetComponent<Toggle> ().isOn = true;
					SW2.GetComponent<Toggle> ().isOn = true;
					OnceRow.GetComponent<EdgesChangeScript> ().ESlotsWidth = 2;
					break;
				}

			GameObject Type1InRows = GameObject.Find ("Type1InRow");
			GameObject Type2InRows = GameObject.Find ("Type2InRow");

			// Appending j, as in Type1InRow3, keeps these labels from being found again for the
			// next row.
			Type1InRows.name = Type1InRows.name + j;
			Type2InRows.name = Type2InRows.name + j;
			Type1InRows.GetComponent<Text>().text = GP.order.parameters.Edging1;
			Type2InRows.GetComponent<Text>().text = GP.order.parameters.Edging2;

			// Moves k to the next part's block of four state entries.
			k = k + 4;
		}

			Drawed = true;

		// After a reload the saved slot texts are restored and the saved state is cleared. The
		// next opening without ReloadWindow then reads from the parts again.
		if (Redraw) 
		{
			SlotsOffsetIF.text = WM.Edging_State_Strings [0];
			SlotsWidthIF.text = WM.Edging_State_Strings [1];
			SlotsDeepIF.text = WM.Edging_State_Strings [2];
			WM.ReloadWindow = false;
			WM.Edging_State = null;
			WM.Edging_State_Strings = null;
		}
		else 
		{
			Debug.Log ("rd edging 111");
			SlotsOffsetIF.text = GP.order.parameters.Slot_Offset;
			SlotsWidthIF.text = GP.order.parameters.Slot_Width;
			SlotsDeepIF.text = GP.order.parameters.Slot_Deep;		
		}
			// Straight after drawing, the shown codes are written back into the parts and the
			// totals are computed, so the labels match the rows.
			ReadEdgesAndSlots ();
	}

	/// <summary>
	/// Captures the window so it can be rebuilt later with ReloadWindow. It stores four codes per
	/// row, in the order DrawWindow reads them, and the slot offset, width and depth texts at
	/// indices 0, 1 and 2. Rows are found by their EdgesRow names, so every Container child must be
	/// one of those rows.
	/// </summary>
	public void SaveState()
	{
		WM.Edging_State = new int[Container.transform.childCount * 4];
		int e = 0;
		for (int i = 0; i < Container.transform.childCount; i++) 
		{
			EdgesChangeScript Script = GameObject.Find ("EdgesRow" + i).GetComponent<EdgesChangeScript> ();
			WM.Edging_State [e] = Script.ELength;
			WM.Edging_State [e + 1] = Script.EWidth;
			WM.Edging_State [e + 2] = Script.ESlotsLength;
			WM.Edging_State [e + 3] = Script.ESlotsWidth;
			e += 4;
		}
		WM.Edging_State_Strings = new string[3];
		WM.Edging_State_Strings [0] = SlotsOffsetIF.text;
		WM.Edging_State_Strings [1] = SlotsWidthIF.text;
		WM.Edging_State_Strings [2] = SlotsDeepIF.text;
	}

	/// <summary>
	/// Copies each row's codes into the part with the same index, so the Container children must
	/// line up with GP.order.Parts. Totals are summed in millimetres as side length times edge
	/// count times Amount. For example, Length_mm 600, Width_mm 400 and Amount 3 with ELength 2 and
	/// EWidth 5 give type1 = 3600 + 1200 = 4800 and type2 = 1200; with mm units these show as 4.8
	/// after dividing by 1000.
	/// </summary>
	public void ReadEdgesAndSlots()
	{
		int type1 = 0;
		int type2 = 0;
		int slots = 0;
		for (int i = 0; i < Container.transform.childCount; i++)
		{
			EdgesChangeScript Script = GameObject.Find ("EdgesRow" + i).GetComponent<EdgesChangeScript> ();
			GP.order.Parts [i].ELength = Script.ELength;
			GP.order.Parts [i].EWidth = Script.EWidth;
			GP.order.Parts [i].ESlotsLength = Script.ESlotsLength;
			GP.order.Parts [i].ESlotsWidth = Script.ESlotsWidth;
			// Code 0, and any code without a case, adds nothing to either total.
			switch (Script.ELength) 
			{
			case 1:
				type1 = type1 + GP.order.Parts [i].Length_mm * GP.order.Parts [i].Amount;
				break;
			case 2:
				type1 = type1 + GP.order.Parts [i].Length_mm * 2 * GP.order.Parts[i].Amount;
				break;
			case 3:
				type2 = type2 + GP.order.Parts[i].Length_mm * GP.order.Parts[i].Amount;
				break;
			case 4:
				type2 = type2 + GP.order.Parts [i].Length_mm * 2 * GP.order.Parts[i].Amount;
				break;
			case 5:
				type1 = type1 + GP.order.Parts [i].Length_mm * GP.order.Parts[i].Amount;
				type2 = type2 + GP.order.Parts[i].Length_mm * GP.order.Parts[i].Amount;
				break;
			}
			switch (Script.EWidth) 
			{
			case 1:
				type1 = type1 + GP.order.Parts [i].Width_mm * GP.order.Parts[i].Amount;
				break;
			case 2:
				type1 = type1 + GP.order.Parts [i].Width_mm * 2 * GP.order.Parts[i].Amount;
				break;
			case 3:
				type2 = type2 + GP.order.Parts[i].Width_mm * GP.order.Parts[i].Amount;
				break;
			case 4:
			type2 = type2 + GP.order.Parts [i].Width_mm * 2 * GP.order.Parts[i].Amount;
				break;
			case 5:
				type1 = type1 + GP.order.Parts [i].Width_mm * GP.order.Parts[i].Amount;
				type2 = type2 + GP.order.Parts[i].Width_mm * GP.order.Parts[i].Amount;
				break;
			}
			// Slot length counts the side once per slotted edge, whatever banding type that edge
			// has.
			switch (Script.ESlotsLength) 
			{
			case 1:
				slots = slots + GP.order.Parts[i].Length_mm * GP.order.Parts[i].Amount;
				break;
			case 2:
				slots = slots + GP.order.Parts[i].Length_mm * 2 * GP.order.Parts[i].Amount;
				break;
			}
			switch (Script.ESlotsWidth) 
			{
			case 1:
				slots = slots + GP.order.Parts[i].Width_mm * GP.order.Parts[i].Amount;
				break;
			case 2:
				slots = slots + GP.order.Parts[i].Width_mm * 2 * GP.order.Parts[i].Amount;
				break;
			}

			// The labels and order totals are rewritten on every pass, so only the values after
			// the last row stand. With no rows they keep their previous values, but the slot texts
			// below are still stored.
			if (GP.order.parameters.Units==Constants.UNITS_MM) 
			{
				T1Length.text = string.Empty + (float) Math.Round (type1/1000f, 2);
				T2Lenght.text = string.Empty + (float) Math.Round (type2/1000f, 2);
				SlotsLenght.text = string.Empty + (float)Math.Round(slots/1000f, 2);
			} 
			else 
			{
				// For other units the millimetre totals are passed to MyUtils.ConverMMtoFeets for
				// display, while the order still stores millimetres.
				T1Length.text = MyUtils.ConverMMtoFeets (type1);
				T2Lenght.text = MyUtils.ConverMMtoFeets (type2);
				SlotsLenght.text = MyUtils.ConverMMtoFeets (slots);
			}
			GP.order.L_Edging1 = type1;
			GP.order.L_Edging2 = type2;
			GP.order.L_Slots = slots;
				
		}
		// The slot input texts are stored exactly as typed, without parsing.
		GP.order.parameters.Slot_Deep = SlotsDeepIF.text;
		GP.order.parameters.Slot_Offset = SlotsOffsetIF.text;
		GP.order.parameters.Slot_Width = SlotsWidthIF.text;
	}
	/// <summary>
	/// Removes the keyboard that Start created, so it does not outlive the window.
	/// </summary>
	private void OnDestroy()
	{
		DestroyImmediate (Keyb);
	}
}
