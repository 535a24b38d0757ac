/*
 * Runs the manual nesting editor. It shows one page at a time, either a stock sheet or one cut
 * copy of an offcut, with its placed parts and its remaining free rectangles (NSnips), plus a list
 * of parts that still have unplaced copies. All data lives in GP.order. Start restores the page,
 * colour and cut settings from its parameters. DrawActiveSheet rebuilds a page through AddList or
 * AddSnip, then PartToSheet and SnipToSheet, and ends with Draw_NotPlasedParts. Editing handlers
 * change Parts and NSnips and are followed by a redraw. Pages share one signed index, ActiveSheet,
 * which OnDestroy writes back so the next opening resumes there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditorWindowScript : MonoBehaviour
{
	/// <summary>
	/// Labels wired in the Inspector. Localization fills Header and the toggle and unplaced-list
	/// captions. The three sheet texts show the current, first and last page number of the current
	/// mode.
	/// </summary>
	[SerializeField]
	private Text Header, ActiveSheetText, FirstSheetText, LastSheetText, SheetsToggleText, SnipsToggleText, NotPlasedText;

	[SerializeField]
	private Toggle SheetsToggle, SnipsToggle, ColorToggle, LCutToggle, WCutToggle;

	/// <summary>
	/// ESContainer is the parent of the drawn page and is what ZoomPlus and ZoomMinus scale.
	/// EPContainer holds one row per part that has unplaced copies. Each prefab is instantiated,
	/// and then its generically named children are found and renamed.
	/// </summary>
	[SerializeField]
	private GameObject ESScroll, ESContainer, EPScroll, EPContainer,
		SheetPrefab, PartPrefab, SnipPrefab, NPPartPrefab, SSPrefab;

	[SerializeField]
	private Button RotateButton, CombineButton, AddListButton, AddSnipButton;

	[SerializeField]
	private Sprite RotateSprite;

	/// <summary>
	/// Both must be non-null for CombineButtonClick, which reads their SnipEditScript.IS values as
	/// NSnips indices.
	/// </summary>
	public GameObject SnipFirstView, SnipSecondView;

	[SerializeField]
	public GameObject SelectedPartView;

	[SerializeField]
	private GameObject ItInPROPrefab, ItInPRO;

	private GlobalParameters GP;

	private WindowsManager WM;

	/// <summary>
	/// Signed page index. 1..SheetCount selects a sheet. -1..-UsedSnipsCount selects the n-th cut
	/// offcut copy, counted across all Snips types in list order. 0 means nothing is shown.
	/// </summary>
	public int ActiveSheet;

	/// <summary>
	/// Index into GP.order.Snips of the offcut type on screen; -1 until an offcut page has been
	/// opened.
	/// </summary>
	public int ActiveSnipID = -1;

	/// <summary>
	/// 1-based copy number within the type in ActiveSnipID, as produced by GetIndexesForSnip or
	/// passed to AddSnip.
	/// </summary>
	public int ActiveSnip_NList = -1;

	/// <summary>
	/// ScK is pixels per millimetre from GetScK. Every drawn size and position is millimetres times
	/// ScK.
	/// </summary>
	private float ScK, r, r2;

	/// <summary>
	/// SheetsSnips remembers these per mode, so toggling between sheets and offcuts returns to the
	/// page last seen in each. The defaults open sheet 1 and offcut copy 1 (page -1).
	/// </summary>
	private int _SavedActiveSheet = 1, _SavedActiveSnip = -1, _SavedActiveSnipID = -1, _SavedActiveSnip_NLIST = -1;

	/// <summary>
	/// Page view currently under ESContainer. Parts and free areas are parented to it, and it is
	/// replaced on every rebuild by AddList or AddSnip.
	/// </summary>
	private GameObject List;

	/// <summary>
	/// Number of free-area views on the page. SnipToSheet names them snip1..snipN, and
	/// DrawActiveSnips and HighLigthsSnips look them up by exactly that range.
	/// </summary>
	public int DrawedSnips;

	/// <summary>
	/// Split direction used by PlacePartToSnip and RotatePart. True leaves the leftover to the
	/// right of a part at the free area's full height; false leaves it below the part at full
	/// length. Restored in Start and saved in OnDestroy.
	/// </summary>
	public bool Cut = true;

	/// <summary>
	/// Pixel thresholds for the part label layout in PartToSheet. Their integer halves, 50 for the
	/// defaults, mark the middle size band.
	/// </summary>
	public int ll = 100, lw = 100;

	/// <summary>
	/// True while sheets are shown and false for offcuts. DrawActiveSheet draws a page only when
	/// this mode matches the sign of the page index.
	/// </summary>
	public bool SFlag = true;

	//Zoom----------------------------
	private float zoom = 1, zoomStep = 0.2f, minZoom = 0.8f;

	/// <summary>
	/// Runs once: it finds the shared parameters, sets the captions, chooses the opening page from
	/// the saved signed index and draws it. It then restores the colour and cut toggles from the
	/// order.
	/// </summary>
	private void Start()
	{
		// The object named GI must exist when the editor starts; every later method reads the
		// order through GP.
		GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
		WM = GameObject.Find("GI").GetComponent<WindowsManager>();

		gameObject.name = "EditorWindow";

		Localization();

		// The saved value follows the ActiveSheet sign convention, so it picks both the mode and
		// the page.
		ActiveSheet = GP.order.parameters.ActiveEditSheet;

		Debug.Log("Editor Start. >>> Active Sheet = " + ActiveSheet);

		// The offcut toggle and the add-offcut button are made interactable only when the order
		// lists at least one offcut type; otherwise they keep their Inspector state.
		if (GP.order.Snips.Count > 0)
		{
			SnipsToggle.interactable = true;
			AddSnipButton.interactable = true;
		}

		if (ActiveSheet > 0)
		{
			SFlag = true;
			SheetsToggle.isOn = true;
			SheetsToggleText.color = Color.white;
			SnipsToggleText.color = Color.black;
			ActiveSheetText.text = "" + ActiveSheet;
			FirstSheetText.text = "1";
			LastSheetText.text = "" + GP.order.SheetCount;
		}
		else if (ActiveSheet < 0)
		{
			SFlag = false;
			// Turns the running copy number into a type index and copy number. With nCutted
			// [2,0,3], page -4 gives type 2, copy 2.
			Vector2 snipIndexes = GetIndexesForSnip(ActiveSheet * (-1));
			ActiveSnipID = (int)snipIndexes.x;
			ActiveSnip_NList = (int)snipIndexes.y;
			ActiveSheetText.text = "" + ActiveSheet * (-1);
			SnipsToggle.isOn = true;
			SheetsToggleText.color = Color.black;
			SnipsToggleText.color = Color.white;
			FirstSheetText.text = "1";
			LastSheetText.text = "" + GP.order.UsedSnipsCount;
		}
		else if (ActiveSheet == 0) //если файл новый надо программно установить параметры
		{
			// New file: open sheet 1 if any sheet exists; otherwise open the first cut offcut
			// copy.
			if (GP.order.SheetCount > 0)
			{
				ActiveSheet = 1;
				ActiveSheetText.text = "" + ActiveSheet;
				FirstSheetText.text = "1";
				LastSheetText.text = "" + GP.order.SheetCount;
				SheetsToggle.isOn = true;
				SheetsToggleText.color = Color.white;
				SnipsToggleText.color = Color.black;
			}
			else if (GP.order.UsedSnipsCount > 0)
			{
				// The first type with a cut copy holds running copy 1, so the search stops there
				// by pushing i past the end.
				for (int i = 0; i < GP.order.Snips.Count; i++)
				{
					if (GP.order.Snips[i].nCutted > 0)
					{
						ActiveSheet = -1;
						ActiveSheetText.text = "1";
						FirstSheetText.text = "1";
						Vector2 snipIndexes = GetIndexesForSnip(ActiveSheet * (-1));
						ActiveSnipID = (int)snipIndexes.x;
						ActiveSnip_NList = (int)snipIndexes.y;
						LastSheetText.text = "" + GP.order.UsedSnipsCount;
						SnipsToggle.isOn = true;
						SheetsToggleText.color = Color.black;
						SnipsToggleText.color = Color.white;
						i = GP.order.Snips.Count;
					}
				}
			}
		} //------


		// Needs ESScroll's laid-out rect. It is computed before any drawing because every prefab
		// size depends on it.
		ScK = GetScK();

		if (GP.order.parameters.ColorON)
		{
			ColorToggle.isOn = true;
		}
		else
		{
			ColorToggle.isOn = false;
		}

		// Page 0 draws no page view; the unplaced-parts list below is still built.
		if (ActiveSheet != 0)
		{
			DrawActiveSheet(ActiveSheet);
		}
		Draw_NotPlasedParts();

		// The toggles are set after Cut is restored, so the UI shows the saved direction.
		Cut = GP.order.parameters.EditCutDirection;

		if (Cut)
		{
			WCutToggle.isOn = true;
		}
		else
		{
			LCutToggle.isOn = true;
		}
	}

	/// <summary>
	/// Maps a 1-based running offcut copy number N to (type index, copy within that type). It walks
	/// Snips in order and sums nCutted for types that end before N. Example with nCutted [2,0,3]
	/// and N=4: type 0 covers copies 1..2 (counter 2), type 1 has none and is skipped, and type 2
	/// covers 3..5, so the result is (2, 4-2=2). If N is larger than the total of all copies, the
	/// result is (-1,-1).
	/// </summary>
	private Vector2 GetIndexesForSnip(int N)
	{
		Vector2 Result = new Vector2();
		int counter = 0;
		int ios = -1;
		int io_nlist = -1;
		for (int i = 0; i < GP.order.Snips.Count; i++)
		{
			if (GP.order.Snips[i].nCutted > 0 && GP.order.Snips[i].nCutted + counter < N)
			{
				counter = GP.order.Snips[i].nCutted + counter;
			}
			else if (GP.order.Snips[i].nCutted > 0 && GP.order.Snips[i].nCutted + counter >= N)
			{
				ios = i;
				io_nlist = N - counter;
				// Setting i to Count ends the loop right after the match.
				i = GP.order.Snips.Count;
			}
		}
		Result.x = ios;
		Result.y = io_nlist;
		return Result;
	}

	/// <summary>
	/// Captions come from the GP.Lng table by fixed index, so GP must already be set, as Start does
	/// first.
	/// </summary>
	private void Localization()
	{
		Header.text = GP.Lng[37];
		SheetsToggleText.text = GP.Lng[42];
		SnipsToggleText.text = GP.Lng[34];
		NotPlasedText.text = GP.Lng[150];
	}

	/// <summary>
	/// Spawns ItInPROPrefab and keeps the new instance in ItInPRO, replacing any earlier reference.
	/// </summary>
	public void ItInPRODialog()
	{
		ItInPRO = Instantiate(ItInPROPrefab);
	}

	/// <summary>
	/// Fits the stock sheet into ESScroll with 100 px spare in each direction and uses the smaller
	/// of the two scales, so both sides fit. For a 1100×500 px view and a 2000×1000 mm sheet,
	/// scaleX is 0.5 and scaleY is 0.4, so the result is 0.4. Offcut pages reuse this sheet-based
	/// scale.
	/// </summary>
	private float GetScK()
	{
		float scale;
		Rect screenSize = ESScroll.GetComponent<RectTransform>().rect;
		float scaleX = (screenSize.width - 100) / GP.order.parameters.ListLength_mm;
		float scaleY = (ESScroll.GetComponent<RectTransform>().rect.height - 100) / GP.order.parameters.ListWidth_mm;
		// When the two scales differ by at most 0.001 in scaleX's favour, scaleX is kept.
		if (scaleX - scaleY <= 0.001f) {
			scale = scaleX;
		}
		else {
			scale = scaleY;
		}
		return scale;
	}

	/// <summary>
	/// Adds sheet SheetCount+1 to the data, with one full free area, and draws it. DrawActiveSheet
	/// draws a sheet only while SFlag is true. The new number is also saved as the sheet to return
	/// to from offcut mode.
	/// </summary>
	public void AddListClick()
	{
		Debug.Log("AddListClick");
		AddList(GP.order.SheetCount + 1, true);
		DrawActiveSheet(GP.order.SheetCount);
		ActiveSheet = GP.order.SheetCount;
		_SavedActiveSheet = ActiveSheet;
		SheetsToggle.isOn = true;
	}

	/// <summary>
	/// Only instantiates SSPrefab; no order data changes here.
	/// </summary>
	public void AddSnipClick()
	{
		Instantiate(SSPrefab);
	}

	/// <summary>
	/// Builds the page for copy NList of offcut type ID. With _new false, it draws only that copy's
	/// free areas and parts. With _new true, it first registers a new cut copy (nCutted and
	/// UsedSnipsCount up by one) with one free area. It then switches to that page through
	/// DrawActiveSheet, which comes back here with _new false to draw it.
	/// </summary>
	public void AddSnip(int ID, int NList, bool _new)
	{
		Debug.Log("Editor Add Snip Start ID = " + ID + " nlist = " + NList);
		ActiveSnipID = ID;
		ActiveSnip_NList = NList;

		// An ID of -1 or a copy number below 1, as GetIndexesForSnip returns when no copy matches,
		// leaves the screen untouched; only the active indices above change.
		if (ID >= 0 && NList > 0)
		{
			LastSheetText.text = "" + GP.order.UsedSnipsCount;
			int childCount = ESContainer.transform.childCount;
			for (int i = 0; i < childCount; i++)
			{
				// Always removes child 0. The count is read once beforehand because DestroyImmediate
				// shrinks childCount at once.
				DestroyImmediate(ESContainer.transform.GetChild(0).gameObject);
			}
			ScK = GetScK();
			// The view name ties it to type and copy, for example list2_3.
			List = Instantiate(SheetPrefab);
			List.name = "list" + ID + "_" + NList;
			List.transform.SetParent(ESContainer.transform, false);

			// Finds the header of the page just created by its generic name. Renaming it at once
			// means the next rebuild's Find cannot return this one.
			GameObject ListText = GameObject.Find("ListText");
			ListText.name = "listtext" + ID + "_" + NList;
			// The header shows the type size in display units, the copy number and, in brackets,
			// how many copies of that type are cut.
			ListText.GetComponent<Text>().text = "" + GP.order.Snips[ID]._length + "X" + GP.order.Snips[ID]._width + " - " + NList + " (" + GP.order.Snips[ID].nCutted + ")";

			// Centres the offcut horizontally in ESScroll. The page runs from 40 px below the top
			// edge down to 40 px plus width times ScK, so vertical offsets are negative.
			float startPos = (ESScroll.GetComponent<RectTransform>().rect.width - GP.order.Snips[ID].Length_mm * ScK) / 2;
			List.GetComponent<RectTransform>().offsetMax = new Vector2(startPos + GP.order.Snips[ID].Length_mm * ScK, -40);
			List.GetComponent<RectTransform>().offsetMin = new Vector2(startPos, -GP.order.Snips[ID].Width_mm * ScK - 40);

			if (_new)
			{
				Debug.Log("Editor Add Snip New");
				// The counts go up before the running page number is computed below, so that
				// number already includes the new copy.
				GP.order.Snips[ID].nCutted++;
				GP.order.UsedSnipsCount++;
				LastSheetText.text = "" + GP.order.UsedSnipsCount;

				// Only types flagged offcut get the Padding border; other types get a free area
				// covering the whole piece.
				int padding = 0;
				if (GP.order.Snips[ID].offcut)
				{
					padding = GP.order.parameters.Padding;
				}
				Debug.Log("Editor Create NSnip");
				// Offcut pages are stored as list = -(ID+2): type 0 becomes -2 and type 3 becomes
				// -5. Decoding with list*(-1)-2 gives the type back, and the value stays apart
				// from -1 and from the positive sheet numbers.
				MyUtils.CreateNew_NSnip(GP.order, ID * (-1) - 2, NList, padding, padding,
					GP.order.Snips[ID].Length_mm - 2 * padding, GP.order.Snips[ID].Width_mm - 2 * padding);
				// Running number of the new copy: all cut copies of earlier types plus this type's
				// count, which already includes the new one. With nCutted [2,0,4] after the
				// increment and ID 2, this gives 2+4=6, so the page becomes -6.
				int SnipSheetIndex = 0;
				for (int i = 0; i < GP.order.Snips.Count; i++)
				{
					if (GP.order.Snips[i].nCutted > 0 && i < ID)
					{
						SnipSheetIndex = SnipSheetIndex + GP.order.Snips[i].nCutted;
					}
					else if (i == ID)
					{
						SnipSheetIndex = SnipSheetIndex + GP.order.Snips[ID].nCutted;
						i = GP.order.Snips.Count;
					}
				}

				// When sheets were showing, the offcut toggle is enabled if needed and switched
				// on, so the mode control matches the offcut page being opened.
				if (SFlag)
				{
					if(!SnipsToggle.interactable)
					{
						SnipsToggle.interactable = true;
					}
					SnipsToggle.isOn = true;
				}
				Debug.Log("Editor  Set ActiveSheet = " + SnipSheetIndex * (-1));
				ActiveSheet = SnipSheetIndex * (-1);
				ActiveSheetText.text = "" + SnipSheetIndex;
				DrawActiveSheet(ActiveSheet);

			}
			else  //Нужно для обранового отклика
			{
				Debug.Log("Editor Add Snip Draw Parts And Snips");
				// Redraw path. Free areas are created first and parts second, filtered by decoded
				// type and copy number. Parts therefore come later among List's children and
				// render above the free areas.
				for (int i = 0; i < GP.order.NSnips.Count; i++)
				{
					if (GP.order.NSnips[i].list * (-1) - 2 == ID && GP.order.NSnips[i].nlist == NList)
					{
						SnipToSheet(i, List);
					}
				}

				for (int i = 0; i < GP.order.Parts.Count; i++)
				{
					for (int c = 0; c < GP.order.Parts[i].Amount; c++)
					{
						if (GP.order.Parts[i].Coords[c].list * (-1) - 2 == ID && GP.order.Parts[i].Coords[c].nlist == NList)
						{
							PartToSheet(i, c, List);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// With _new true, adds sheet AS to the data only: one free area inset by Padding on every
	/// side, with nlist -1, and SheetCount up by one. For a 2800×2070 mm sheet with Padding 10, the
	/// area is at (10,10) and measures 2780×2050. With _new false, it rebuilds the view of sheet AS
	/// without touching the data. Both paths update the page counters.
	/// </summary>
	public void AddList(int AS, bool _new)
	{
		Debug.Log("AddList " + AS + " " + _new);
		if (_new)
		{
			MyUtils.CreateNew_NSnip(GP.order, AS, -1, GP.order.parameters.Padding, GP.order.parameters.Padding,
				GP.order.parameters.ListLength_mm - 2 * GP.order.parameters.Padding, GP.order.parameters.ListWidth_mm - 2 * GP.order.parameters.Padding);
			GP.order.SheetCount++;
		}
		else
		{
			// The child count is read once because DestroyImmediate shrinks it at once; child 0 is
			// removed on every pass.
			int childCount = ESContainer.transform.childCount;
			for (int i = 0; i < childCount; i++)
			{
				DestroyImmediate(ESContainer.transform.GetChild(0).gameObject);
			}
			ScK = GetScK();
			List = Instantiate(SheetPrefab);
			List.name = "list" + AS;
			List.transform.SetParent(ESContainer.transform, false);

			GameObject ListText = GameObject.Find("ListText");
			ListText.name = "listtext" + AS;
			// The header shows the sheet size in display units, the sheet number and, in brackets,
			// the sheet total.
			ListText.GetComponent<Text>().text = "" + GP.order.parameters._ListLength + "X" + GP.order.parameters._ListWidth + " - " + AS + " (" + GP.order.SheetCount + ")";

			// The same centring and 40 px top margin as offcut pages, using the stock sheet size.
			float startPos = (ESScroll.GetComponent<RectTransform>().rect.width - GP.order.parameters.ListLength_mm * ScK) / 2;
			List.GetComponent<RectTransform>().offsetMax = new Vector2(startPos + GP.order.parameters.ListLength_mm * ScK, -40);
			List.GetComponent<RectTransform>().offsetMin = new Vector2(startPos, -GP.order.parameters.ListWidth_mm * ScK - 40);
		}

		ActiveSheetText.text = "" + AS;
		LastSheetText.text = "" + GP.order.SheetCount;
	}

	/// <summary>
	/// Rebuilds page AS. In sheet mode (SFlag true and AS &gt; 0), it builds the sheet view, then
	/// its free areas, then every placed part copy whose list equals AS. In offcut mode (SFlag
	/// false and AS &lt; 0), it decodes AS and hands the type and copy to AddSnip. A page that does
	/// not match the mode draws nothing. The unplaced list is rebuilt in every case.
	/// </summary>
	public void DrawActiveSheet(int AS)
	{
		// Reset before any SnipToSheet call, so the new free-area views are numbered from snip1
		// again.
		DrawedSnips = 0;

		if (SFlag && AS > 0 && GP.order.SheetCount > 0) //Drawed Sheet
		{
			AddList(AS, false);

			for (int i = 0; i < GP.order.NSnips.Count; i++)
			{
				if (GP.order.NSnips[i].list == AS)
				{
					SnipToSheet(i, List);
				}
			}

			for (int i = 0; i < GP.order.Parts.Count; i++)
			{
				for (int c = 0; c < GP.order.Parts[i].Amount; c++)
				{
					if (GP.order.Parts[i].Coords[c].list == AS)
					{
						PartToSheet(i, c, List);
					}
				}
			}
		}
		else if (!SFlag && AS < 0 && GP.order.UsedSnipsCount > 0) //drawed Snip
		{
			Debug.Log("Editor Draw Snip");
			Vector2 snipIndexes = GetIndexesForSnip(AS * (-1));
			AddSnip((int)snipIndexes.x, (int)snipIndexes.y, false);
			ActiveSheetText.text = "" + AS * (-1);
		}

		Draw_NotPlasedParts();
	}

	/// <summary>
	/// Refreshes only the free areas of the current page, for example after CombineButtonClick
	/// changed NSnips. The old views are found by the names snip1..snipN, so DrawedSnips must still
	/// hold the previous count when this runs. Part views and the page view stay as they are.
	/// </summary>
	public void DrawActiveSnips()
	{
		for (int i = 1; i <= DrawedSnips; i++)
		{
			DestroyImmediate(GameObject.Find("snip" + i));
		}

		DrawedSnips = 0;

		// Offcut pages match free areas by decoded type and copy number; sheet pages match by list
		// equal to ActiveSheet.
		if (ActiveSheet < 0)
		{
			for (int i = 0; i < GP.order.NSnips.Count; i++)
			{
				if (GP.order.NSnips[i].list * (-1) - 2 == ActiveSnipID && GP.order.NSnips[i].nlist == ActiveSnip_NList)
				{
					SnipToSheet(i, List);
				}
			}
		}
		else
		{
			for (int i = 0; i < GP.order.NSnips.Count; i++)
			{
				if (GP.order.NSnips[i].list == ActiveSheet)
				{
					SnipToSheet(i, List);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the list of parts that still have copies on no page, and recomputes
	/// GP.order.PartsPlased as PartsCount minus all such copies. For example, with PartsCount 10,
	/// where part 0 lacks 2 copies and part 3 lacks 1, the result is 7.
	/// </summary>
	public void Draw_NotPlasedParts()
	{
		List<Part> Parts = GP.order.Parts;

		// Starts from the full count; each row built below subtracts its unplaced copies.
		GP.order.PartsPlased = GP.order.PartsCount;
		int childCount = EPContainer.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			DestroyImmediate(EPContainer.transform.GetChild(0).gameObject);
		}
		for (int ip = 0; ip < Parts.Count; ip++)
		{
			int NotPlased = 0;
			for (int c = 0; c < Parts[ip].Amount; c++)
			{
				// A copy counts as unplaced when onList is false, whatever its list and X,Y still
				// hold.
				if (Parts[ip].Coords[c].onList == false)
				{
					NotPlased++;
				}
			}

			if (NotPlased > 0)
			{
				GameObject NotPlasedPart = Instantiate(NPPartPrefab);
				NotPlasedPart.name = "NP" + ip;
				NotPlasedPart.transform.SetParent(EPContainer.transform, false);

				// Each Find reaches a child of the row just created by its generic name. Renaming
				// it with the part index, for example NPtext3, keeps the next row's lookups from
				// finding it.
				GameObject TextItem = GameObject.Find("_npText");
				TextItem.name = "NPtext" + ip;
				// The row text shows the part number, its size, the unplaced count and, in
				// brackets, the total amount.
				TextItem.GetComponent<Text>().text = Parts[ip].Npart + ". " + Parts[ip]._length + " X "
					+ Parts[ip]._width + " - " + NotPlased + " (" + Parts[ip].Amount + ")";

				GP.order.PartsPlased = GP.order.PartsPlased - NotPlased;

				GameObject NPPart = GameObject.Find("_npPart");
				NPPart.name = "NPpart" + ip;

				GameObject NPText_Length = GameObject.Find("_nplText");
				NPText_Length.name = "NPLText" + ip;

				GameObject NPText_Width = GameObject.Find("_npwText");
				NPText_Width.name = "NPWText" + ip;

				// The icon shows RotateSprite only for parts allowed to turn; otherwise it is made
				// fully transparent.
				Image RImage = GameObject.Find("_RImage").GetComponent<Image>();
				RImage.name = "RImage" + ip;

				if (Parts[ip].Turn == true)
				{
					RImage.sprite = RotateSprite;
				}
				else
				{
					RImage.transform.GetComponent<UnityEngine.UI.Image>().sprite = null;
					RImage.transform.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}

				string sl, sw;
				// editTurn is the orientation chosen for unplaced copies. When it is set, the
				// preview and its size labels swap length and width. The preview is registered
				// with copy -1, which RotatePart treats as an unplaced-list preview.
				if (Parts[ip].editTurn == false)
				{
					NPPart.GetComponent<RectTransform>().offsetMax = new Vector2(Parts[ip].Length_mm * ScK, 0);
					NPPart.GetComponent<RectTransform>().offsetMin = new Vector2(0, -Parts[ip].Width_mm * ScK);
					if (GP.order.parameters.ColorON)
					{
						NPPart.GetComponent<Image>().color = Parts[ip].color;
					}
					NPPart.GetComponent<PartEditScript>().SetPart(ip, -1, true);
					sl = Parts[ip]._length;
					sw = Parts[ip]._width;
				}
				else
				{
					NPPart.GetComponent<RectTransform>().offsetMax = new Vector2(Parts[ip].Width_mm * ScK, 0);
					NPPart.GetComponent<RectTransform>().offsetMin = new Vector2(0, -Parts[ip].Length_mm * ScK);
					if (GP.order.parameters.ColorON)
					{
						NPPart.GetComponent<Image>().color = Parts[ip].color;
					}
					NPPart.GetComponent<PartEditScript>().SetPart(ip, -1, true);
					sl = Parts[ip]._width;
					sw = Parts[ip]._length;
				}

				NPText_Length.GetComponent<Text>().text = "" + sl;
				NPText_Width.GetComponent<Text>().text = "" + sw;
			}
		}
	}

	/// <summary>
	/// Scales the whole page container uniformly in steps of 0.2, for example 1 → 1.2 → 1.4. ScK
	/// does not change, so label thresholds keep using unzoomed pixel sizes.
	/// </summary>
	public void ZoomPlus()
	{
		zoom = zoom + zoomStep;
		ESContainer.transform.localScale = new Vector3(zoom, zoom, zoom);
	}

	/// <summary>
	/// Held at minZoom: from 1, one step gives 0.8, and a further step would give 0.6 and is set
	/// back to 0.8.
	/// </summary>
	public void ZoomMinus()
	{
		zoom = zoom - zoomStep;
		if (zoom - minZoom <= 0)
		{
			zoom = minZoom;
		}
		ESContainer.transform.localScale = new Vector3(zoom, zoom, zoom);
	}

	/// <summary>
	/// Creates the view of copy co of part id on the given page. Its size comes from the part's
	/// millimetres, swapped when the copy is turned. Its position comes from the copy's X,Y,
	/// measured from the corner chosen by StartPoint.
	/// </summary>
	private void PartToSheet(int id, int co, GameObject List) //передаем индекс обьекта из списка parts
	{
		GameObject item = Instantiate(PartPrefab);
		item.name = "part_" + id + "_" + co;
		item.transform.SetParent(List.transform, false);

		// Each Find reaches a child of the prefab just created by its generic name and renames it
		// with id_co, so the next part's lookup cannot hit this one.
		GameObject TextWidth = GameObject.Find("lengthText");
		TextWidth.name = "lengthPartText_" + id + "_" + co;

		GameObject TextHeight = GameObject.Find("widthText");
		TextHeight.name = "widthPartText_" + id + "_" + co;

		GameObject Text_hn = GameObject.Find("HNText");
		Text_hn.name = "HNPartText_" + id + "_" + co;

		GameObject Text_vn = GameObject.Find("VNText");
		Text_vn.name = "VNPartText_" + id + "_" + co;

		GameObject BtRotate = GameObject.Find("PEPRotateButton");
		BtRotate.name = "RButton_" + id + "_" + co;

		int X = GP.order.Parts[id].Coords[co].X;
		int Y = GP.order.Parts[id].Coords[co].Y;
		int part_width, part_height;
		string part_width_m, part_height_m;
		// A turned copy swaps both sizes and display strings, so it spans Width_mm along X and
		// Length_mm along Y.
		if (GP.order.Parts[id].Coords[co].isTurn == true)
		{
			part_width = GP.order.Parts[id].Width_mm;
			part_height = GP.order.Parts[id].Length_mm;
			part_width_m = GP.order.Parts[id]._width;
			part_height_m = GP.order.Parts[id]._length;
		}
		else
		{
			part_width = GP.order.Parts[id].Length_mm;
			part_height = GP.order.Parts[id].Width_mm;
			part_width_m = GP.order.Parts[id]._length;
			part_height_m = GP.order.Parts[id]._width;
		}

		int List_Length;
		int List_Height;
		// A negative list is an offcut, encoded as -(type+2), so that offcut's own size bounds the
		// page; otherwise the stock sheet size does.
		if (GP.order.Parts[id].Coords[co].list < 0)
		{
			List_Length = GP.order.Snips[GP.order.Parts[id].Coords[co].list * (-1) - 2].Length_mm;
			List_Height = GP.order.Snips[GP.order.Parts[id].Coords[co].list * (-1) - 2].Width_mm;
		}
		else
		{
			List_Length = GP.order.parameters.ListLength_mm;
			List_Height = GP.order.parameters.ListWidth_mm;
		}
		// Converts corner-based millimetres to pixel offsets in which the page's top and left
		// edges are 0. Y counts downward for the *_UP corners and upward for *_DOWN; X counts
		// rightward for LEFT_* and leftward for RIGHT_*. Example for LEFT_UP with ScK 0.5, X 100,
		// Y 200 and a 400×300 part: offsetMin is (50,-250) and offsetMax is (250,-100).
		switch (GP.order.parameters.StartPoint)
		{
			case Constants.LEFT_UP:
				item.GetComponent<RectTransform>().offsetMax = new Vector2(part_width * ScK + X * ScK, -Y * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2(X * ScK, -part_height * ScK - Y * ScK);
				break;
			// The bottom edge sits at (Y - List_Height)·ScK. For a page 1000 mm high, Y 0, a part
			// 300 mm high and ScK 0.5, the part spans -500 to -350.
			case Constants.LEFT_DOWN:
				item.GetComponent<RectTransform>().offsetMax = new Vector2((part_width + X) * ScK, (-List_Height + Y + part_height) * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2(X * ScK, -List_Height * ScK + Y * ScK);
				break;
			// The right edge sits at (List_Length - X)·ScK, and the part extends leftwards by its
			// own width.
			case Constants.RIGHT_UP:
				item.GetComponent<RectTransform>().offsetMax = new Vector2((List_Length - X) * ScK, -Y * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2((List_Length - X - part_width) * ScK, (-part_height - Y) * ScK);
				break;
			case Constants.RIGHT_DOWN:
				item.GetComponent<RectTransform>().offsetMax = new Vector2((List_Length - X) * ScK, (-List_Height + Y + part_height) * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2((List_Length - X - part_width) * ScK, (-List_Height + Y) * ScK);
				break;
		}

		TextWidth.GetComponent<Text>().text = part_width_m;
		TextHeight.GetComponent<Text>().text = part_height_m;
		TextHeight.GetComponent<RectTransform>().offsetMin = 
			new Vector2(-part_height * ScK, TextHeight.GetComponent<RectTransform>().offsetMin.y);
		// Chooses the label layout from the part's pixel size against ll and lw. Parts at least
		// ll×lw keep best-fit text and a horizontal number. Medium sizes get fixed fonts. Parts
		// small in both directions show no number. Example: 400×150 mm at ScK 0.4 is 160×60 px,
		// which fails the first test and takes the next one, with fonts 20 and 8 and the number
		// shown horizontally.
		if (part_width * ScK >= ll && part_height * ScK >= lw)
		{
			TextWidth.GetComponent<Text>().text = "" + part_width_m;
			TextHeight.GetComponent<Text>().text = "" + part_height_m;
			Text_hn.GetComponent<Text>().text = "N" + GP.order.Parts[id].Npart;
			Text_vn.GetComponent<Text>().text = "";
		}
		else if (part_width * ScK >= ll && part_height * ScK > lw / 2)
		{
			TextWidth.GetComponent<Text>().resizeTextForBestFit = false;
			TextWidth.GetComponent<Text>().fontSize = 20;
			TextHeight.GetComponent<Text>().resizeTextForBestFit = false;
			TextHeight.GetComponent<Text>().fontSize = 20;
			Text_hn.GetComponent<Text>().fontSize = 8;
			Text_vn.GetComponent<Text>().fontSize = 8;
			TextWidth.GetComponent<Text>().text = "" + part_width_m;
			TextHeight.GetComponent<Text>().text = "" + part_height_m;
			Text_hn.GetComponent<Text>().text = "N" + GP.order.Parts[id].Npart;
			Text_vn.GetComponent<Text>().text = "";
		}
		else if (part_width * ScK >= ll && part_height * ScK < lw / 2)
		{
			TextWidth.GetComponent<Text>().resizeTextForBestFit = false;
			TextWidth.GetComponent<Text>().fontSize = 20;
			TextHeight.GetComponent<Text>().resizeTextForBestFit = false;
			TextHeight.GetComponent<Text>().fontSize = 15;
			Text_hn.GetComponent<Text>().fontSize = 8;
			Text_vn.GetComponent<Text>().fontSize = 8;
			TextWidth.GetComponent<Text>().text = "" + part_width_m;
			TextHeight.GetComponent<Text>().text = "" + part_height_m;
			Text_hn.GetComponent<Text>().text = "";
			Text_vn.GetComponent<Text>().text = "";
		}
		else if (part_width * ScK > ll / 2 && part_height * ScK >= lw)
		{
			// Between half and full ll wide but at least lw tall: the number goes into the
			// vertical label instead of the horizontal one.
			TextWidth.GetComponent<Text>().resizeTextForBestFit = false;
			TextWidth.GetComponent<Text>().fontSize = 20;
			TextHeight.GetComponent<Text>().resizeTextForBestFit = false;
			TextHeight.GetComponent<Text>().fontSize = 20;
			Text_hn.GetComponent<Text>().fontSize = 8;
			Text_vn.GetComponent<Text>().fontSize = 8;
			TextWidth.GetComponent<Text>().text = "" + part_width_m;
			TextHeight.GetComponent<Text>().text = "" + part_height_m;
			Text_hn.GetComponent<Text>().text = "";
			Text_vn.GetComponent<Text>().text = "N" + GP.order.Parts[id].Npart;
		}
		else if (part_width * ScK < ll / 2 && part_height * ScK >= lw)
		{
			TextWidth.GetComponent<Text>().resizeTextForBestFit = false;
			TextWidth.GetComponent<Text>().fontSize = 15;
			TextHeight.GetComponent<Text>().resizeTextForBestFit = false;
			TextHeight.GetComponent<Text>().fontSize = 20;
			Text_hn.GetComponent<Text>().fontSize = 8;
			Text_vn.GetComponent<Text>().fontSize = 8;
			TextWidth.GetComponent<Text>().text = "" + part_width_m;
			TextHeight.GetComponent<Text>().text = "" + part_height_m;
			Text_hn.GetComponent<Text>().text = "";
			Text_vn.GetComponent<Text>().text = "";
		}
		else if (part_width * ScK > ll / 2 && part_height * ScK > lw / 2)
		{
			TextWidth.GetComponent<Text>().resizeTextForBestFit = false;
			TextWidth.GetComponent<Text>().fontSize = 20;
			TextHeight.GetComponent<Text>().resizeTextForBestFit = false;
			TextHeight.GetComponent<Text>().fontSize = 20;
			Text_hn.GetComponent<Text>().fontSize = 8;
			Text_vn.GetComponent<Text>().fontSize = 8;
			TextWidth.GetComponent<Text>().text = "" + part_width_m;
			TextHeight.GetComponent<Text>().text = "" + part_height_m;
			Text_hn.GetComponent<Text>().text = "N" + GP.order.Parts[id].Npart;
			Text_vn.GetComponent<Text>().text = "";
		}
		else if (part_width * ScK < ll / 2 && part_height * ScK < lw / 2)
		{
			// Under half the thresholds in both directions: smallest fonts and no number at all.
			TextWidth.GetComponent<Text>().resizeTextForBestFit = false;
			TextWidth.GetComponent<Text>().fontSize = 15;
			TextHeight.GetComponent<Text>().resizeTextForBestFit = false;
			TextHeight.GetComponent<Text>().fontSize = 15;
			Text_hn.GetComponent<Text>().fontSize = 8;
			Text_vn.GetComponent<Text>().fontSize = 8;
			TextWidth.GetComponent<Text>().text = "" + part_width_m;
			TextHeight.GetComponent<Text>().text = "" + part_height_m;
			Text_hn.GetComponent<Text>().text = "";
			Text_vn.GetComponent<Text>().text = "";
		}

		// Part colours apply only while ColorON is set; otherwise the prefab colour stays.
		if (GP.order.parameters.ColorON)
		{
			item.GetComponent<Image>().color = GP.order.Parts[id].color;
		}

		// Registers the view with its part and copy, passing false where the unplaced-list preview
		// passes true.
		item.GetComponent<PartEditScript>().SetPart(id, co, false);

		// The rotate icon appears only when the part may turn and at least one side exceeds 40 px;
		// otherwise the button image is made transparent.
		if (GP.order.Parts[id].Turn == true && (part_width * ScK > 40 || part_height * ScK > 40))
		{
			BtRotate.GetComponent<UnityEngine.UI.Image>().sprite = RotateSprite;
		}
		else
		{
			BtRotate.GetComponent<UnityEngine.UI.Image>().sprite = null;
			BtRotate.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
		}
	}

	/// <summary>
	/// Creates the view of free area io, an NSnips index, on the page. Views are numbered by the
	/// running DrawedSnips counter, and IS stores io so later handlers can get from a view back to
	/// its data.
	/// </summary>
	private void SnipToSheet(int io, GameObject list) // передаем индекс обьекта из списка snips
	{
		DrawedSnips++;
		// Size-label threshold in millimetres, not pixels; it does not depend on zoom or ScK.
		float ScDelL_m = 99;
		float ScDelH_m = 99;

		int n_length = GP.order.NSnips[io].Length_mm;
		int n_height = GP.order.NSnips[io].Width_mm;
		int n_x = GP.order.NSnips[io].X;
		int n_y = GP.order.NSnips[io].Y;

		GameObject item = Instantiate(SnipPrefab);
		item.name = "snip" + DrawedSnips;
		item.transform.SetParent(list.transform, false);
		item.GetComponent<SnipEditScript>().IS = io;

		int List_Length;
		int List_Height;
		int SnipIndex;
		// The same offcut encoding as part coordinates, -(type+2), decides whether the offcut or
		// the sheet size bounds the page.
		if (GP.order.NSnips[io].list < 0)
		{
			Debug.Log("Snip to List NSnip = " + GP.order.NSnips[io].Length_mm + "X" + GP.order.NSnips[io].Width_mm);
			SnipIndex = GP.order.NSnips[io].list * (-1) - 2;
			List_Length = GP.order.Snips[SnipIndex].Length_mm;
			List_Height = GP.order.Snips[SnipIndex].Width_mm;
		}
		else
		{
			List_Length = GP.order.parameters.ListLength_mm;
			List_Height = GP.order.parameters.ListWidth_mm;
		}
		// The same corner-to-offset mapping as PartToSheet, applied to the free area's X, Y,
		// length and width.
		switch (GP.order.parameters.StartPoint)
		{
			case Constants.LEFT_UP:
				item.GetComponent<RectTransform>().offsetMax = new Vector2(n_length * ScK + n_x * ScK, -n_y * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2(n_x * ScK, -n_height * ScK - n_y * ScK);
				break;
			case Constants.LEFT_DOWN:
				item.GetComponent<RectTransform>().offsetMax = new Vector2((n_length + n_x) * ScK, (-List_Height + n_y + n_height) * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2(n_x * ScK, -List_Height * ScK + n_y * ScK);
				break;
			case Constants.RIGHT_UP:
				item.GetComponent<RectTransform>().offsetMax = new Vector2((List_Length - n_x) * ScK, -n_y * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2((List_Length - n_x - n_length) * ScK, (-n_height - n_y) * ScK);
				break;
			case Constants.RIGHT_DOWN:
				item.GetComponent<RectTransform>().offsetMax = new Vector2((List_Length - n_x) * ScK, (-List_Height + n_y + n_height) * ScK);
				item.GetComponent<RectTransform>().offsetMin = new Vector2((List_Length - n_x - n_length) * ScK, (-List_Height + n_y) * ScK);
				break;
		}

		GameObject SnipFon = GameObject.Find("SnipPrefabFon");
		SnipFon.name = "snipFon" + DrawedSnips;
		GameObject TextWidth = GameObject.Find("SlengthText");
		TextWidth.name = "lengthsnipText" + DrawedSnips;
		GameObject TextHeight = GameObject.Find("SwidthText");
		TextHeight.name = "widthsnipText" + DrawedSnips;

		TextHeight.GetComponent<RectTransform>().offsetMin =
			new Vector2(-n_height * ScK, TextHeight.GetComponent<RectTransform>().offsetMin.y);

		// The display strings are refreshed on every draw from the millimetre sizes in the current
		// units, so an area changed by placing, rotating or combining shows up-to-date text.
		GP.order.NSnips[io]._length = MyUtils.ConvertSize(GP.order.NSnips[io].Length_mm.ToString(), Constants.UNITS_MM, GP.order.parameters.Units);
		GP.order.NSnips[io]._width = MyUtils.ConvertSize(GP.order.NSnips[io].Width_mm.ToString(), Constants.UNITS_MM, GP.order.parameters.Units);

		// Size text is shown only when both sides exceed 99 mm; the other branches clear it.
		if (n_length > ScDelL_m && n_height > ScDelH_m)
		{
			TextWidth.GetComponent<Text>().text = GP.order.NSnips[io]._length;
			TextHeight.GetComponent<Text>().text = GP.order.NSnips[io]._width;

		}
		else if (n_length > ScDelL_m && n_height < ScDelH_m)
		{
			TextWidth.GetComponent<Text>().text = "";
			TextHeight.GetComponent<Text>().text = "";
		}
		else if (n_length < ScDelL_m && n_height > ScDelH_m)
		{
			TextWidth.GetComponent<Text>().text = "";
			TextHeight.GetComponent<Text>().text = "";
		}
		else if (n_length < ScDelL_m && n_height < ScDelH_m)
		{
			TextWidth.GetComponent<Text>().text = "";
			TextHeight.GetComponent<Text>().text = "";
		}
	}

	/// <summary>
	/// Moves to the next page in the current mode. Sheet numbers grow toward SheetCount; offcut
	/// pages grow more negative toward -UsedSnipsCount. At the last page nothing happens.
	/// </summary>
	public void ForwardSheetClick()
	{
		if (ActiveSheet > 0 && ActiveSheet < GP.order.SheetCount)
		{
			ActiveSheet = ActiveSheet + 1;
			DrawActiveSheet(ActiveSheet);
		}
		else if (ActiveSheet < 0 && ActiveSheet * (-1) < GP.order.UsedSnipsCount)
		{
			ActiveSheet = ActiveSheet - 1;
			DrawActiveSheet(ActiveSheet);
		}
	}

	/// <summary>
	/// Jumps to SheetCount or to -UsedSnipsCount, depending on the sign of the current page; page 0
	/// stays unchanged.
	/// </summary>
	public void LastSheetClick()
	{
		if (ActiveSheet > 0)
		{
			ActiveSheet = GP.order.SheetCount;
			DrawActiveSheet(ActiveSheet);
		}
		else if (ActiveSheet < 0)
		{
			ActiveSheet = GP.order.UsedSnipsCount * (-1);
			DrawActiveSheet(ActiveSheet);
		}
	}

	/// <summary>
	/// Sheets stop at 1. Offcut pages stop at -1, because only values below -1 step back. The first
	/// branch leaves ActiveSheet positive, so the second test cannot also fire in the same call.
	/// </summary>
	public void BackSheetClick()
	{
		if (ActiveSheet > 0)
		{
			ActiveSheet = ActiveSheet - 1;
			if (ActiveSheet < 1)
			{
				ActiveSheet = 1;
			}
			DrawActiveSheet(ActiveSheet);
		}
		if (ActiveSheet < -1)
		{
			ActiveSheet = ActiveSheet + 1;
			DrawActiveSheet(ActiveSheet);
		}
	}

	/// <summary>
	/// Goes to sheet 1 or offcut copy 1 (page -1), depending on the sign of the current page.
	/// </summary>
	public void FirstSheetClick()
	{
		if (ActiveSheet > 0)
		{
			ActiveSheet = 1;
			DrawActiveSheet(ActiveSheet);
		}
		if (ActiveSheet < 0)
		{
			ActiveSheet = -1;
			DrawActiveSheet(ActiveSheet);
		}
	}

	/// <summary>
	/// Only LCutToggle is read: Cut is false while it is on and true otherwise. The change affects
	/// later placements and rotations, not the current layout.
	/// </summary>
	public void OnChangeCut()
	{
		if (LCutToggle.isOn == true)
		{
			Cut = false;
		}
		else
		{
			Cut = true;
		}
	}

	/// <summary>
	/// Toggle handler that switches between sheet and offcut mode only when the toggle now on
	/// differs from SFlag, so a repeat event for the current mode does nothing. Each direction
	/// saves the current mode's page, restores the page remembered for the target mode and redraws.
	/// The argument l is only logged.
	/// </summary>
	public void SheetsSnips(int l)
	{
		Debug.Log("Click " + l);
		if (SheetsToggle.isOn == true && !SFlag)
		{
			SheetsToggleText.color = Color.white;
			SnipsToggleText.color = Color.black;
			SFlag = true;
			Debug.Log("sst 111   " + ActiveSheet + "   " + _SavedActiveSnip);

			// A positive value is not an offcut page, so offcut copy 1 (page -1) is remembered
			// instead.
			if (ActiveSheet > 0)
			{
				_SavedActiveSnip = -1;                
			}
			else
			{
				_SavedActiveSnip = ActiveSheet;
			}
			// The offcut type and copy are saved with the page and put back when offcut mode
			// returns.
			_SavedActiveSnipID = ActiveSnipID;
			_SavedActiveSnip_NLIST = ActiveSnip_NList;

			ActiveSheet = _SavedActiveSheet;
			Debug.Log("sst 222   " + ActiveSheet + "   " + _SavedActiveSnip);

			DrawActiveSheet(ActiveSheet);

		}
		else if (SnipsToggle.isOn == true && SFlag)
		{
			SheetsToggleText.color = Color.black;
			SnipsToggleText.color = Color.white;
			SFlag = false;
			
			// Only a real sheet number is remembered; otherwise the earlier saved sheet, 1 by
			// default, stays.
			if (ActiveSheet > 0)
			{
				_SavedActiveSheet = ActiveSheet;
			}
			Debug.Log("_SavedActiveSnipID = " + _SavedActiveSnipID + "      _SavedActiveSnip_NLIST = " + _SavedActiveSnip_NLIST);
			ActiveSnipID = _SavedActiveSnipID;
			ActiveSnip_NList = _SavedActiveSnip_NLIST;
			
			Debug.Log("sst 1   " + ActiveSheet + "   " + _SavedActiveSnip);

			// Before any offcut page has been shown, this is -1, the first cut copy.
			ActiveSheet = _SavedActiveSnip;
			Debug.Log("sst 2   " + ActiveSheet + "   " + _SavedActiveSnip);

			DrawActiveSheet(ActiveSheet);
			
		}
	}

	/// <summary>
	/// Stores the choice in the order parameters so it persists, and redraws so PartToSheet and
	/// Draw_NotPlasedParts apply or drop part colours.
	/// </summary>
	public void ColorChange()
	{
		if (ColorToggle.isOn == true)
		{
			GP.order.parameters.ColorON = true;
			DrawActiveSheet(ActiveSheet);
		}
		else
		{
			GP.order.parameters.ColorON = false;
			DrawActiveSheet(ActiveSheet);
		}
	}

	/// <summary>
	/// Marks which free areas on the page can take part ID. With color true, an area turns green
	/// and Ready when its length and width are at least the part's stored Length_mm and Width_mm;
	/// the turned orientation is not tried. Other areas turn gray. With color false, every area is
	/// reset to gray and not ready.
	/// </summary>
	public void HighLigthsSnips(int ID, int CO, bool color)
	{
		Debug.Log("HighLigths");

		List<Part> Parts = GP.order.Parts;
		List<Snip> Snips = GP.order.NSnips;

		if (color == true)
		{
			int io;
			int nlist;
			if (CO < 0)
			{
				io = ActiveSheet;
				nlist = -1;
			}
			else
			{
				io = Parts[ID].Coords[CO].list;
				nlist = Parts[ID].Coords[CO].nlist;
			}
			// Areas are reached by the names snip1..snipN given by SnipToSheet, so DrawedSnips
			// must match the views on screen.
			for (int i = 1; i <= DrawedSnips; i++)
			{
				GameObject SnipI = GameObject.Find("snip" + i);
				int snipIndex = SnipI.GetComponent<SnipEditScript>().IS;
				if (Snips[snipIndex].Length_mm >= Parts[ID].Length_mm && Snips[snipIndex].Width_mm >= Parts[ID].Width_mm)
				{
					SnipI.GetComponent<SnipEditScript>().Ready = true;
					SnipI.GetComponent<Image>().color = Color.green;
				}
				else
				{
					SnipI.GetComponent<SnipEditScript>().Ready = false;
					SnipI.GetComponent<Image>().color = Color.gray;
				}
			}
		}
		else
		{
			for (int i = 1; i <= DrawedSnips; i++)
			{
				GameObject SnipI = GameObject.Find("snip" + i);
				SnipI.GetComponent<SnipEditScript>().Ready = false;
				SnipI.GetComponent<Image>().color = Color.gray;
			}
		}
	}

	/// <summary>
	/// Places part id into free area io. When CO is -1, the first unplaced copy is taken, and
	/// nPlased goes up once it is placed. The part is tried as it stands and then turned when Turn
	/// allows it. The free area is then split, shrunk or removed. Returns whether the part was placed.
	/// </summary>
	public bool PlacePartToSnip(int id, int CO, int io)
	{
		bool temp_flag_is_plased = false;
		Debug.Log("PlacePartToSnip");

		List<Part> Parts = GP.order.Parts;
		List<Snip> Snips = GP.order.NSnips;
		Order Ord = GP.order;

		// Takes the first copy with onList false, stopping by pushing t past Amount. That copy
		// inherits the orientation chosen for the unplaced list through editTurn.
		if (CO == -1)
		{
			for (int t = 0; t < Parts[id].Amount; t++)
			{
				if (Parts[id].Coords[t].onList == false)
				{
					CO = t;
					t = Parts[id].Amount;
				}
			}
			if (Parts[id].editTurn == true)
			{
				Parts[id].Coords[CO].isTurn = true;
			}
		}

		// The blade width is left as a gap between the part and any leftover area.
		int padding = GP.order.parameters.Blade;

		int pr_length, pr_height;
		// The copy counts as turned only when turning is allowed and the copy is marked turned.
		if (Parts[id].Turn == true && Parts[id].Coords[CO].isTurn == true)
		{
			pr_length = Parts[id].Width_mm;
			pr_height = Parts[id].Length_mm;
		}
		else
		{
			pr_length = Parts[id].Length_mm;
			pr_height = Parts[id].Width_mm;
		}


		int sn_length = Snips[io].Length_mm;
		int sn_height = Snips[io].Width_mm;

		// Tries the current orientation first, then the other one if Turn allows. The second
		// attempt flips isTurn and resets pr_length and pr_height to the orientation that fits.
		if (pr_length <= sn_length && pr_height <= sn_height)
		{
			temp_flag_is_plased = true;
		}
		else if (Parts[id].Turn == true &&
			pr_height <= sn_length && pr_length <= sn_height)
		{
			temp_flag_is_plased = true;
			Parts[id].Coords[CO].isTurn = !Parts[id].Coords[CO].isTurn;

			if (Parts[id].Coords[CO].isTurn == false)
			{
				pr_length = Parts[id].Length_mm;
				pr_height = Parts[id].Width_mm;
			}
			else
			{
				pr_length = Parts[id].Width_mm;
				pr_height = Parts[id].Length_mm;
			}
		}

		if (temp_flag_is_plased == true)
		{
			temp_flag_is_plased = true;
			// nPlased counts each copy once, so moving an already placed copy into another area
			// does not raise it.
			if (!Parts[id].Coords[CO].onList) Parts[id].nPlased++;
			Parts[id].Coords[CO].onList = true;
			// The copy takes the area's page (list and nlist) and its corner X,Y.
			Parts[id].Coords[CO].list = Snips[io].list;
			Parts[id].Coords[CO].X = Snips[io].X;
			Parts[id].Coords[CO].Y = Snips[io].Y;
			Parts[id].Coords[CO].nlist = Snips[io].nlist;

			// Сокращение размера Snip
			if (pr_length < Snips[io].Length_mm && pr_height < Snips[io].Width_mm)
			{

				// Part smaller in both directions: a guillotine split leaves two areas. Cut true
				// example with area (10,10) 1000×800, part 300×200 and blade 4: the new area is
				// (314,10) 696×800, to the right at full height. The original becomes (10,214)
				// 300×596, below the part and as long as it.
				if (Cut)
				{
					MyUtils.CreateNew_NSnip(Ord, Snips[io].list, Snips[io].nlist, Snips[io].X + pr_length + padding, Snips[io].Y,
						Snips[io].Length_mm - pr_length - padding, Snips[io].Width_mm);
					MyUtils.ResizeSnip(Ord, io, Snips[io].X, Snips[io].Y + pr_height + padding,
						Snips[io].Length_mm = pr_length, Snips[io].Width_mm - pr_height - padding);
				}
				else
				{
					// Cut false with the same numbers: the new area is (10,214) 1000×596, below at
					// full length, and the original becomes (314,10) 696×200, to the right and as
					// high as the part.
					MyUtils.CreateNew_NSnip(Ord, Snips[io].list, Snips[io].nlist, Snips[io].X, Snips[io].Y + pr_height + padding,
						Snips[io].Length_mm, Snips[io].Width_mm - pr_height - padding);
					MyUtils.ResizeSnip(Ord, io, Snips[io].X + pr_length + padding, Snips[io].Y,
						Snips[io].Length_mm = Snips[io].Length_mm - pr_length - padding, pr_height);
				}
			}
			else if (pr_length == Snips[io].Length_mm && pr_height < Snips[io].Width_mm)
			{
				// Part spans the full length, so only the strip below it remains. For area (10,10)
				// 1000×800, part 1000×200 and blade 4, that strip is (10,214) 1000×596.
				MyUtils.ResizeSnip(Ord, io, Snips[io].X, Snips[io].Y + pr_height + padding, Snips[io].Length_mm, Snips[io].Width_mm - pr_height - padding);
			}
			else if (pr_length < Snips[io].Length_mm && pr_height == Snips[io].Width_mm)
			{
				// Part spans the full height, so only the strip to its right remains.
				MyUtils.ResizeSnip(Ord, io, Snips[io].X + pr_length + padding, Snips[io].Y, 
					Snips[io].Length_mm - pr_length - padding, Snips[io].Width_mm);
			}
			else if (pr_length == Snips[io].Length_mm && pr_height == Snips[io].Width_mm)
			{
				// An exact fit removes the area. Every later NSnips index moves down by one, so IS
				// tags on existing views go stale until the redraw.
				Snips.RemoveAt(io);
			}

			// The full redraw rebuilds every view, so IS tags match the changed NSnips indices
			// again.
			DrawActiveSheet(ActiveSheet);
		}

		return temp_flag_is_plased;
	}

	/// <summary>
	/// Only enables or disables RotateButton; no other state changes.
	/// </summary>
	public void Rotate_ON_OFF(bool rotate)
	{
		RotateButton.interactable = rotate;
	}

	/// <summary>
	/// Turns the selected part by 90°. For an unplaced-list preview (Co &lt; 0), it flips editTurn
	/// and resizes the preview and its labels, and returns false. For a placed copy, it reshapes
	/// the neighbouring free areas so the turned part fits at the same X,Y, flips isTurn and
	/// returns true. Without matching neighbours, nothing changes and it returns false. Parts whose
	/// Turn is false are never changed.
	/// </summary>
	public bool RotatePart()
	{

		bool temp_rotate = false;
		List<Part> Parts = GP.order.Parts;
		List<Snip> Snips = GP.order.NSnips;
		int padding = GP.order.parameters.Blade;

		// Id is the part index and Co the copy, negative for the unplaced-list preview.
		int Co = SelectedPartView.GetComponent<PartEditScript>().Co;
		int Id = SelectedPartView.GetComponent<PartEditScript>().Id;

		if (Co < 0) // Не возможен поворот детали уже вставленной в заготовку нужно его отменить
		{
			if (Parts[Id].Turn == true)
			{
				// The preview and the row's size labels switch to the other orientation; placed
				// copies are unaffected.
				if (Parts[Id].editTurn == true)
				{
					SelectedPartView.GetComponent<RectTransform>().offsetMax = new Vector2(Parts[Id].Length_mm * ScK, 0);
					SelectedPartView.GetComponent<RectTransform>().offsetMin = new Vector2(0, -Parts[Id].Width_mm * ScK);
					SelectedPartView.GetComponent<PartEditScript>().IS_TURN = false;
					GP.order.Parts[Id].editTurn = false;

					GameObject.Find("NPLText" + Id).GetComponent<Text>().text = Parts[Id]._length;
					GameObject.Find("NPWText" + Id).GetComponent<Text>().text = Parts[Id]._width;
				}
				else
				{
					SelectedPartView.GetComponent<RectTransform>().offsetMax = new Vector2(Parts[Id].Width_mm * ScK, 0);
					SelectedPartView.GetComponent<RectTransform>().offsetMin = new Vector2(0, -Parts[Id].Length_mm * ScK);
					SelectedPartView.GetComponent<PartEditScript>().IS_TURN = true;
					GP.order.Parts[Id].editTurn = true;

					GameObject.Find("NPLText" + Id).GetComponent<Text>().text = Parts[Id]._width;
					GameObject.Find("NPWText" + Id).GetComponent<Text>().text = Parts[Id]._length;
				}
			}
		}
		else if (Parts[Id].Turn == true)
		{
			// part_H is the copy's extent along X and part_L its extent along Y, as drawn by
			// PartToSheet: a turned copy spans Width_mm along X, an unturned one Length_mm.
			int X = Parts[Id].Coords[Co].X;
			int Y = Parts[Id].Coords[Co].Y;
			int part_H, part_L;
			if (Parts[Id].Coords[Co].isTurn == true)
			{
				part_L = Parts[Id].Length_mm;
				part_H = Parts[Id].Width_mm;
			}
			else
			{
				part_H = Parts[Id].Length_mm;
				part_L = Parts[Id].Width_mm;
			}

			// Wider than tall: after turning, the part is part_L wide and part_H tall, so the
			// space below it must be freed down to part_H.
			if (part_H > part_L) // случай когда деталь лежит вертикально и нужно повернуть 
								 // X, Y - координаты детали (левый верхний угол)
			{
				bool _IS = false;
				int taken = -1;
				// Looks for the free area one blade below the part at the same X, at least part_L
				// long, and deep enough that part, blade and area together reach part_H. Positions
				// must match exactly to the millimetre.
				for (int i = 0; i < Snips.Count; i++)
				{
					if (Snips[i].list == Parts[Id].Coords[Co].list && Snips[i].nlist == Parts[Id].Coords[Co].nlist
						&& Snips[i].X == X && Snips[i].Y == Y + padding + part_L && Snips[i].Width_mm + padding + part_L >= part_H
						&& Snips[i].Length_mm >= part_L)
					{
						// The area below is as long as the part, so the right-hand neighbour must
						// span the part's height, the blade and that area's width. This is the
						// layout a Cut true split leaves.
						if (Snips[i].Length_mm == part_H) // задействуется весь отрезок по длине и конечно ширина достаточна например 
														  // Широкополосная заготовка с одним порезом посередине
						{
							Debug.Log(Cut + "_l>_w  i=l");
							for (int j = 0; j < Snips.Count; j++) // поиск ближайшего и подходящего отрезка справа для детали 
							{
								if (Snips[j].list == Parts[Id].Coords[Co].list && Snips[j].nlist == Parts[Id].Coords[Co].nlist
									&& Snips[j].X == X + part_H + padding && Snips[j].Y == Y && Snips[j].Width_mm == part_L + padding + Snips[i].Width_mm)
								{
									_IS = true;
									taken = j;
									j = Snips.Count;
									Debug.Log("_l>_w  i=l second true");
								}
							}
							Debug.Log(Cut + "_l>_w  i=l second - " + _IS);
						}
						else if (Snips[i].Length_mm > part_H) // задействован отрезок менее длинный чем длинна детали
						{
							// The area below runs past the part, so the right neighbour must be
							// exactly part-high and end where the area below ends. This is the
							// layout a Cut false split leaves.
							Debug.Log("_l>_w  i>l");
							for (int j = 0; j < Snips.Count; j++) // поиск ближайшего и подходящего отрезка справа для детали 
							{
								if (Snips[j].list == Parts[Id].Coords[Co].list && Snips[j].nlist == Parts[Id].Coords[Co].nlist
									&& Snips[j].X == X + part_H + padding && Snips[j].Y == Y && Snips[j].Width_mm == part_L
									&& Snips[i].Length_mm == Snips[j].Length_mm + part_H + padding)
								{
									_IS = true;
									taken = j;
									j = Snips.Count;
									Debug.Log(Cut + "_l>_w  i>l second true");
								}
							}
							Debug.Log(Cut + "_l>_w  i>l second - " + _IS);
						}

						// The part keeps its X,Y corner; only the two neighbours are reshaped
						// around its new outline, and isTurn flips.
						if (_IS == true)
						{
							// Example with the part at (0,0), part_H 600, part_L 200, blade 0,
							// area below (0,200) 600×800 and right area (600,0) 400×1000. The area
							// below becomes (0,600) 200×400 and the right area becomes (200,0)
							// 800×1000. With the turned 200×600 part, the pieces still cover the
							// same 1000×1000.
							if (Cut) // если резы обратные
							{
								Snips[i].X = Snips[i].X;
								Snips[i].Y = Y + part_H + padding;
								int h2 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_L;
								Snips[i].Width_mm = part_L + h2 - part_H;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snips[taken].X = X + padding + part_L;
								Snips[taken].Y = Y;
								Snips[taken].Length_mm = part_H + Snips[taken].Length_mm - part_L;
								Snips[taken].Width_mm = part_L + h2 + padding;
								Snips[taken].full = false;
								Snips[taken].Sq = Snips[taken].Length_mm * Snips[taken].Width_mm;

								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							else // резы по закону злого гения
							{
								// Cut false variant: the area below the turned part reaches across
								// to the right edge, and the right area is only part_H deep.
								Snips[i].X = Snips[i].X;
								Snips[i].Y = Y + part_H + padding;
								int h2 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_H + Snips[taken].Length_mm + padding;
								Snips[i].Width_mm = part_L + h2 - part_H;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snips[taken].X = X + padding + part_L;
								Snips[taken].Y = Y;
								Snips[taken].Length_mm = part_H + Snips[taken].Length_mm - part_L;
								Snips[taken].Width_mm = part_H;
								Snips[taken].full = false;
								Snips[taken].Sq = Snips[taken].Length_mm * Snips[taken].Width_mm;
								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							temp_rotate = true;
							i = Snips.Count;
						}
						else if (Snips[i].Length_mm == part_H) // Если отрезок справа не найден тогда ищется отрезок 
															   // в том месте где деталь перекрывает отрезок, 
															   // с учетом всех прпоорций, длина отрезка = длине детали
															   // ширина = делсл ширины заготовки на 2
						{
							// With no right neighbour, the area below is shortened, and the strip
							// freed to the right of the turned part becomes a new area. It is
							// added only if both of its sides are positive. With the part at
							// (0,0), part_H 600, part_L 200, blade 0 and area below 600×800, the
							// area below becomes (0,600) 200×400 and the new area is (200,0)
							// 400×1000.
							if (Cut) // тут новый отрезок формируется справа от повернутой детали
							{
								Snips[i].X = Snips[i].X;
								Snips[i].Y = Y + part_H + padding;
								int h2 = Snips[i].Length_mm;
								int h3 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_L;
								Snips[i].Width_mm = part_L + h3 - part_H;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snip new_snip = new Snip();
								new_snip.X = X + padding + part_L;
								new_snip.Y = Y;
								new_snip.Length_mm = part_H - part_L - padding;
								new_snip.Width_mm = part_L + h3 + padding;
								new_snip.full = false;
								new_snip.list = Snips[i].list;
								new_snip.nlist = Snips[i].nlist;
								new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
								if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
								{
									GP.order.NSnips.Add(new_snip);
								}
								for (int n = 0; n < GP.order.NSnips.Count; n++)
								{
									Debug.Log(Cut + "l>w snip - " + n + " X-" + GP.order.NSnips[n].X + " Y-" + GP.order.NSnips[n].Y + " L-" + GP.order.NSnips[n].Length_mm + " W-" + GP.order.NSnips[n].Width_mm);
								}

								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							else
							{
								// Cut false variant: the area below keeps length part_H, and the
								// new strip on the right is only part_H deep.
								Snips[i].X = Snips[i].X;
								Snips[i].Y = Y + part_H + padding;
								int h2 = Snips[i].Length_mm;
								int h3 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_H;
								Snips[i].Width_mm = part_L + h3 - part_H;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snip new_snip = new Snip();
								new_snip.X = X + padding + part_L;
								new_snip.Y = Y;
								new_snip.Length_mm = part_H - part_L - padding;
								new_snip.Width_mm = part_H;
								new_snip.full = false;
								new_snip.list = Snips[i].list;
								new_snip.nlist = Snips[i].nlist;
								new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
								if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
								{
									GP.order.NSnips.Add(new_snip);
								}
								for (int n = 0; n < GP.order.NSnips.Count; n++)
								{
									Debug.Log(Cut + "l>w snip - " + n + " X-" + GP.order.NSnips[n].X + " Y-" + GP.order.NSnips[n].Y + " L-" + GP.order.NSnips[n].Length_mm + " W-" + GP.order.NSnips[n].Width_mm);
								}
								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							temp_rotate = true;
							i = Snips.Count;
						}
					}
				}
			}
			else if (part_H < part_L) // означает горизонтально и нужно ставить вертикально
			{
				// Taller than wide: after turning, the part is part_L wide, so the area directly
				// right of it must make room along X. The search mirrors the branch above with X
				// and Y exchanged.
				Debug.Log("_l < _w ");
				bool _IS = false;
				int taken = -1;
				// Looks for the free area one blade right of the part at the same Y, long enough
				// that part, blade and area reach part_L, and at least part_H high.
				for (int i = 0; i < Snips.Count; i++)
				{
					if (Snips[i].list == Parts[Id].Coords[Co].list && Snips[i].nlist == Parts[Id].Coords[Co].nlist
						&& Snips[i].X == X + part_H + padding && Snips[i].Y == Y && Snips[i].Length_mm + padding + part_H >= part_L
						&& Snips[i].Width_mm >= part_H)
					{
						// The right area is exactly part-high, so the area below must span part,
						// blade and right area, as a Cut true split leaves it.
						if (Snips[i].Width_mm == part_L)
						{
							Debug.Log(Cut + "_l < _w  iw = w");
							for (int j = 0; j < Snips.Count; j++)
							{
								if (Snips[j].list == Parts[Id].Coords[Co].list && Snips[j].nlist == Parts[Id].Coords[Co].nlist
									&& Snips[j].X == X && Snips[j].Y == Y + part_L + padding
									&& Snips[j].Length_mm == part_H + padding + Snips[i].Length_mm)
								{
									_IS = true;
									taken = j;
									j = Snips.Count;
								}
							}
							Debug.Log(Cut + "_l < _w  iw = w second - " + _IS);
						}
						else if (Snips[i].Width_mm > part_L)
						{
							// The right area is taller than the part, so the area below must be
							// exactly part-wide and fill the rest of that height.
							for (int j = 0; j < Snips.Count; j++)
							{
								if (Snips[j].list == Parts[Id].Coords[Co].list && Snips[j].nlist == Parts[Id].Coords[Co].nlist
									&& Snips[j].X == X && Snips[j].Y == Y + part_L + padding
									&& Snips[j].Length_mm == part_H && Snips[j].Width_mm == Snips[i].Width_mm - part_L - padding)
								{
									_IS = true;
									taken = j;
									j = Snips.Count;
								}
							}
							Debug.Log(Cut + "   _l < _w  iw > w second - " + _IS);
						}

						if (_IS == true)
						{
							// Example with the part at (0,0), part_H 200, part_L 600, blade 0,
							// right area (200,0) 800×600 and area below (0,600) 1000×400. The
							// right area becomes (600,0) 400×1000 and the area below becomes
							// (0,200) 600×800, which with the turned 600×200 part still fills
							// 1000×1000.
							if (Cut)
							{
								Snips[i].X = X + part_L + padding;
								Snips[i].Y = Y;
								int h1 = Snips[i].Length_mm;
								int h2 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_H + h1 - part_L;
								Snips[i].Width_mm = part_L + padding + Snips[taken].Width_mm;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snips[taken].X = X;
								Snips[taken].Y = Y + part_H + padding;
								Snips[taken].Length_mm = part_L;
								Snips[taken].Width_mm = part_L + Snips[taken].Width_mm - part_H;
								Snips[taken].full = false;
								Snips[taken].Sq = Snips[taken].Length_mm * Snips[taken].Width_mm;

								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							else
							{
								// Cut false variant: the right area stays part_H deep, and the
								// area below widens to span under it.
								Snips[i].X = X + part_L + padding;
								Snips[i].Y = Y;
								int h1 = Snips[i].Length_mm;
								int h2 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_H + h1 - part_L;
								Snips[i].Width_mm = part_H;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snips[taken].X = X;
								Snips[taken].Y = Y + part_H + padding;
								Snips[taken].Length_mm = part_H + h1 + padding;
								Snips[taken].Width_mm = part_L + Snips[taken].Width_mm - part_H;
								Snips[taken].full = false;
								Snips[taken].Sq = Snips[taken].Length_mm * Snips[taken].Width_mm;

								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							temp_rotate = true;
							i = Snips.Count;
						}
						else if (Snips[i].Width_mm == part_L)
						{
							// With no neighbour below, the right area is shortened and a new strip
							// under the turned part is added if both of its sides are positive.
							// With part_H 200, part_L 600, blade 0 and right area 800×600, the
							// right area becomes (600,0) 400×600 and the new area is (0,200)
							// 600×400.
							if (Cut == true)
							{
								Snips[i].X = X + part_L + padding;
								Snips[i].Y = Y;
								int h1 = Snips[i].Length_mm;
								int h2 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_H + h1 - part_L;
								Snips[i].Width_mm = h2;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snip new_snip = new Snip();
								new_snip.X = X;
								new_snip.Y = Y + part_H + padding;
								new_snip.Length_mm = part_L;
								new_snip.Width_mm = h2 - part_H - padding;
								Debug.Log("!!!! >>>>> " + new_snip.Length_mm + "   " + new_snip.Width_mm);
								new_snip.full = false;
								new_snip.list = Snips[i].list;
								new_snip.nlist = Snips[i].nlist;
								new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
								if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
								{
									GP.order.NSnips.Add(new_snip);
								}
								for (int n = 0; n < GP.order.NSnips.Count; n++)
								{
									Debug.Log(Cut + "l<w snip - " + n + " X-" + GP.order.NSnips[n].X + " Y-" + GP.order.NSnips[n].Y + " L-" + GP.order.NSnips[n].Length_mm + " W-" + GP.order.NSnips[n].Width_mm);              
								}

								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							else
							{
								// Cut false variant: the right area drops to part_H deep, and the
								// new strip below spans part, blade and the old right length.
								Snips[i].X = X + part_L + padding;
								Snips[i].Y = Y;
								int h1 = Snips[i].Length_mm;
								int h2 = Snips[i].Width_mm;
								Snips[i].Length_mm = part_H + h1 - part_L;
								Snips[i].Width_mm = part_H;
								Snips[i].full = false;
								Snips[i].Sq = Snips[i].Length_mm * Snips[i].Width_mm;

								Snip new_snip = new Snip();
								new_snip.X = X;
								new_snip.Y = Y + part_H + padding;
								new_snip.Length_mm = part_H + h1 + padding;
								new_snip.Width_mm = h2 - part_H - padding;
								new_snip.full = false;
								new_snip.list = Snips[i].list;
								new_snip.nlist = Snips[i].nlist;
								new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
								if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
								{
									GP.order.NSnips.Add(new_snip);
								}
								for (int n = 0; n < GP.order.NSnips.Count; n++)
								{
									Debug.Log(Cut + "l<w snip - " + n + " X-" + GP.order.NSnips[n].X + " Y-" + GP.order.NSnips[n].Y + " L-" + GP.order.NSnips[n].Length_mm + " W-" + GP.order.NSnips[n].Width_mm);
								}
								if (Parts[Id].Coords[Co].isTurn)
								{
									Parts[Id].Coords[Co].isTurn = false;
								}
								else
								{
									Parts[Id].Coords[Co].isTurn = true;
								}
							}
							temp_rotate = true;
							i = Snips.Count;
						}
					}
				}
			}
		}
		return temp_rotate;
	}

	/// <summary>
	/// Removes the page on screen and returns its parts to the unplaced list. For a sheet, later
	/// sheet numbers in Coords and NSnips drop by one. For an offcut copy, later copies of the same
	/// type drop their nlist by one. The page is then redrawn, except in one case where the offcut
	/// toggle is switched on instead.
	/// </summary>
	public void DeleteSheet()
	{
		Debug.Log("Delete Sheet >>> ActiveSheet = " + ActiveSheet);
		bool SnipsAreDeleted = false;
		if (ActiveSheet > 0)
		{
			GP.order.SheetCount--;

			// Kept because ActiveSheet moves to the previous page before the data is scanned.
			int ActiveSheet_copy = ActiveSheet;
			ActiveSheet--;
			// Deleting sheet 1: stay on sheet 1 if sheets remain; otherwise flag a switch to
			// offcuts when copies exist. With neither, the page stays 0 and only the unplaced list
			// is rebuilt.
			if (ActiveSheet == 0 && GP.order.SheetCount > 0)
			{
				ActiveSheet = 1;
			}
			else if (ActiveSheet == 0 && GP.order.UsedSnipsCount > 0)
			{
				SnipsAreDeleted = true;
			}

			//Для этого листа list устанавливается в -1 для обьектов вложенных в него
			for (int i = 0; i < GP.order.Parts.Count; i++)
			{
				for (int c = 0; c < GP.order.Parts[i].Amount; c++)
				{
					// Each copy on the deleted sheet is fully reset to the unplaced state, and
					// nPlased drops once per copy.
					if (GP.order.Parts[i].Coords[c].list == ActiveSheet_copy)
					{
						GP.order.Parts[i].Coords[c].Cutted = false;
						GP.order.Parts[i].Coords[c].isTurn = false;
						GP.order.Parts[i].Coords[c].list = -1;
						GP.order.Parts[i].Coords[c].nlist = -1;
						GP.order.Parts[i].Coords[c].onList = false;
						GP.order.Parts[i].Coords[c].X = -1;
						GP.order.Parts[i].Coords[c].Y = -1;
						GP.order.Parts[i].nPlased--;
						Debug.Log("deleted " + i + " " + c);
					}
					else if (GP.order.Parts[i].Coords[c].list > ActiveSheet_copy)
					{
						// Later sheets shift down, so sheet numbers stay 1..SheetCount.
						GP.order.Parts[i].Coords[c].list--;
					}
				}
			}

			//Удаление вложенных в лист новых снипов
			for (int i = 0; i < GP.order.NSnips.Count; i++)
			{
				if (GP.order.NSnips[i].list == ActiveSheet_copy)
				{
					// RemoveAt moves the next entry into index i, so i-- makes the loop check it
					// too.
					GP.order.NSnips.RemoveAt(i);
					i--;
				}
				else if (GP.order.NSnips[i].list > ActiveSheet_copy)
				{
					GP.order.NSnips[i].list--;
				}
			}

		}
		else if (ActiveSheet < 0)  // условие для снипа
		{
			Debug.Log("Editor Del Snip ActiveSnipID = " + ActiveSnipID);
			// ActiveSnipID and ActiveSnip_NList must describe the copy on screen; they are set
			// when the page was drawn through AddSnip.
			GP.order.Snips[ActiveSnipID].nCutted--;
			GP.order.UsedSnipsCount--;

			// Steps one page back, for example -3 to -2. Leaving copy 1 (reaching 0) switches to
			// sheets when no copies remain, creating sheet 1 if there are none, or otherwise goes
			// to the last remaining copy.
			ActiveSheet++;
			if (ActiveSheet == 0 && GP.order.UsedSnipsCount == 0)
			{
				if (!SheetsToggle.interactable)
				{
					SheetsToggle.interactable = true;
				}
				SheetsToggle.isOn = true;
				if (GP.order.SheetCount == 0)
				{
					AddList(1, true);
				}
				ActiveSheet = 1;
			}
			else if (ActiveSheet == 0 && GP.order.UsedSnipsCount != 0)
			{
				ActiveSheet = GP.order.UsedSnipsCount * (-1);
			}

			//Для этого снипа list устанавливается в -1 для обьектов вложенных в него
			for (int i = 0; i < GP.order.Parts.Count; i++)
			{
				for (int c = 0; c < GP.order.Parts[i].Amount; c++)
				{
					// Copies on the deleted offcut are reset; later copies of the same type move
					// down one copy number, so numbering stays 1..nCutted.
					if (GP.order.Parts[i].Coords[c].list * (-1) - 2 == ActiveSnipID && GP.order.Parts[i].Coords[c].nlist == ActiveSnip_NList)
					{
						GP.order.Parts[i].Coords[c].Cutted = false;
						GP.order.Parts[i].Coords[c].isTurn = false;
						GP.order.Parts[i].Coords[c].list = -1;
						GP.order.Parts[i].Coords[c].nlist = -1;
						GP.order.Parts[i].Coords[c].onList = false;
						GP.order.Parts[i].Coords[c].X = -1;
						GP.order.Parts[i].Coords[c].Y = -1;
						GP.order.Parts[i].nPlased--;
						Debug.Log("deleted " + i + " " + c);
					}
					else if (GP.order.Parts[i].Coords[c].list * (-1) - 2 == ActiveSnipID && GP.order.Parts[i].Coords[c].nlist > ActiveSnip_NList)
					{
						GP.order.Parts[i].Coords[c].nlist--;
					}
				}
			}

			//Удаление вложенных в лист новых снипов
			for (int i = 0; i < GP.order.NSnips.Count; i++)
			{
				if (GP.order.NSnips[i].list * (-1) - 2 == ActiveSnipID && GP.order.NSnips[i].nlist == ActiveSnip_NList)
				{
					GP.order.NSnips.RemoveAt(i);
					i--;
				}
				else if (GP.order.NSnips[i].list * (-1) - 2 == ActiveSnipID && GP.order.NSnips[i].nlist > ActiveSnip_NList)
				{
					GP.order.NSnips[i].nlist--;
				}
			}


		}

		// After sheet 1 is deleted while offcuts remain, ActiveSheet is 0 and would draw nothing,
		// so the mode toggle is switched instead.
		if (SnipsAreDeleted)
		{
			SnipsToggle.isOn = true;
		}
		else
		{
			DrawActiveSheet(ActiveSheet);
		}
	}

	/// <summary>
	/// Redraws in both outcomes, because a false result can still mean an unplaced preview was
	/// turned, and the redraw rebuilds that list from editTurn.
	/// </summary>
	public void RotateButtonClick()
	{
		if (SelectedPartView != null)
		{
			bool tempRotate = RotatePart();

			if (tempRotate == true)
			{
				Debug.Log("rotate = " + tempRotate);
				DrawActiveSheet(ActiveSheet);
			}
			else
			{
				Debug.Log("rotate = " + tempRotate);
				DrawActiveSheet(ActiveSheet); //mb роняет производительность и внешний вид Снипа по строке в ресайз//
			}
		}
	}

	/// <summary>
	/// Merges two selected free areas that face each other across exactly one blade gap into one
	/// rectangle over their shared span; Snip1 becomes the merged area. Parts of either area that
	/// stick out past the shared span go to Snip2 and, when a second leftover remains, to a new
	/// area added only if both its sides are positive. Four adjacency cases are tested in turn;
	/// non-adjacent pairs stay unchanged. Afterwards the free-area views are redrawn and the button
	/// is disabled.
	/// </summary>
	public void CombineButtonClick()
	{
		Order Ord = GP.order;
		List<Snip> Snips = Ord.NSnips;
		int padding = Ord.parameters.Blade;

		if (SnipFirstView != null && SnipSecondView != null)
		{
			int Snip1 = SnipFirstView.GetComponent<SnipEditScript>().IS;
			int Snip2 = SnipSecondView.GetComponent<SnipEditScript>().IS;

			// The values are copied first because Snip1 and Snip2 are overwritten while the old
			// sizes are still needed.
			int X1 = Snips[Snip1].X;
			int Y1 = Snips[Snip1].Y;
			int L1 = Snips[Snip1].Length_mm;
			int W1 = Snips[Snip1].Width_mm;
			int X2 = Snips[Snip2].X;
			int Y2 = Snips[Snip2].Y;
			int L2 = Snips[Snip2].Length_mm;
			int W2 = Snips[Snip2].Width_mm;

			// Snip1 starts one blade past Snip2's far edge along Y, and their X ranges overlap as
			// open intervals, so ranges that only touch do not count.
			if (Y1 == Y2 + W2 + padding && X1 + L1 > X2 && X1 < X2 + L2)  //вервый отрезок расположен строго над вторым
			{
				// Example with Snip2 (0,0) 300×500, Snip1 (0,504) 300×200 and blade 4: Snip1
				// becomes (0,0) 300×704 and Snip2 is removed. Sq is kept equal to length times
				// width after every change.
				if (X1 == X2 && L1 == L2) // Отрезки идентичны
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;
					// Removing Snip2 moves later NSnips indices down; DrawActiveSnips rebuilds the
					// views so their IS tags follow.
					GP.order.NSnips.RemoveAt(Snip2);
				}
				else if (X1 > X2 && X1 + L1 == X2 + L2) // Первый отрезок строже внутри второго по X
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2 - L1 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 == X2 && L1 < L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1 + L1 + padding;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2 - L1 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 == X2 && L1 > L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1 + L2 + padding;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1 - L2 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 < X2 && X1 + L1 == X2 + L2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1 - L2 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 < X2 && X1 + L1 > X2 + L2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = X2 - X1 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2 + L2 + padding;
					new_snip.Y = Y1;
					new_snip.Length_mm = X1 + L1 - (X2 + L2 + padding);
					new_snip.Width_mm = W1;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (X1 > X2 && X1 + L1 < X2 + L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = X1 - X2 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1 + L1 + padding;
					new_snip.Y = Y2;
					new_snip.Length_mm = X2 + L2 - (X1 + L1 + padding);
					new_snip.Width_mm = W2;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (X1 < X2 && X1 + L1 < X2 + L2)
				{
					// Partial overlap with Snip2 (100,0) 500×500, Snip1 (0,504) 400×200 and blade
					// 4. The shared span is X 100..400, so Snip1 becomes (100,0) 300×704. Snip2
					// keeps its part right of the span, (404,0) 196×500. The new area is Snip1's
					// left remainder, (0,504) 96×200.
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = X1 + L1 - X2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1 + L1 + padding;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = X2 + L2 - X1 - L1 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1;
					new_snip.Y = Y1;
					new_snip.Length_mm = X2 - X1 - padding;
					new_snip.Width_mm = W1;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;

					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (X1 > X2 && X1 + L1 > X2 + L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = X2 + L2 - X1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = X1 - X2 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2 + L2 + padding;
					new_snip.Y = Y1;
					new_snip.Length_mm = X1 + L1 - X2 - L2 - padding;
					new_snip.Width_mm = W1;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;

					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
			}
			else if (Y2 == Y1 + W1 + padding && X1 + L1 > X2 && X1 < X2 + L2 ) //Второй отрезок расположен строго над первым
			{
				// Mirror of the case above: Snip2 lies one blade past Snip1 along Y, so the merged
				// area keeps Snip1's Y and grows by W2 plus the blade.
				if (X1 == X2 && L1 == L2) // Отрезки идентичны
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;
					GP.order.NSnips.RemoveAt(Snip2);
				}
				else if (X1 == X2 && L1 > L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1 + L2 + padding;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1 - L2 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 == X2 && L1 < L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1 + L1 + padding;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2 - L1 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 > X2 && X1 + L1 == X2 + L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2 - L1 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 < X2 && X1 + L1 == X2 + L2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1 - L2 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (X1 < X2 && X1 + L1 > X2 + L2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = X2 - X1 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2 + L2 + padding;
					new_snip.Y = Y1;
					new_snip.Length_mm = X1 + L1 - X2 - L2 - padding;
					new_snip.Width_mm = W1;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (X1 > X2 && X1 + L1 > X2 + L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = X2 + L2 - X1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2 + L2 + padding;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = X1 + L1 - X2 - L2 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2;
					new_snip.Y = Y2;
					new_snip.Length_mm = X1 - X2 - padding;
					new_snip.Width_mm = W2;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (X1 < X2 && X1 + L1 < X2 + L2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = X1 + L1 - X2;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = X2 - X1 - padding;
					Snips[Snip2].Width_mm = W1;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1 + L1 + padding;
					new_snip.Y = Y2;
					new_snip.Length_mm = X2 + L2 - X1 - L1 - padding;
					new_snip.Width_mm = W2;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (X1 > X2 && X1 + L1 < X2 + L2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1;
					Snips[Snip1].Width_mm = W1 + W2 + padding;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = X1 - X2 - padding;
					Snips[Snip2].Width_mm = W2;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1 + L1 + padding;
					new_snip.Y = Y2;
					new_snip.Length_mm = X2 + L2 - X1 - L1 - padding;
					new_snip.Width_mm = W2;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
			}
			else if (X2 == X1 + L1 + padding && Y1 + W1 > Y2 && Y1 < Y2 + W2 ) // первый отрезок горизонтально расположен слева от второго
			{
				// Side by side along X with one blade between them and overlapping Y ranges: the
				// merged area spans both lengths plus the blade over the shared Y range. For Snip1
				// (0,0) 300×200, Snip2 (304,0) 500×200 and blade 4, Snip1 becomes (0,0) 804×200
				// and Snip2 is removed.
				if (Y1 == Y2 && W1 == W2) // Отрезки идентичны
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;
					GP.order.NSnips.RemoveAt(Snip2);
				}
				else if (Y1 > Y2 && Y1 + W1 == Y2 + W2) // Первый отрезок строже внутри второго
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y1 - Y2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 == Y2 && W1 < W2) // Первый отразок горизонтален и удален подлине от второго
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y1 + W1 + padding;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y2 + W2 - Y1 - W1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 == Y2 && W1 > W2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1 + W2 + padding;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y1 + W1 - Y2 - W2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 < Y2 && Y1 + W1 == Y2 + W2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y2 - Y1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 < Y2 && Y1 + W1 > Y2 + W2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y2 - Y1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1;
					new_snip.Y = Y2 + W2 + padding;
					new_snip.Length_mm = L1;
					new_snip.Width_mm = Y1 + W1 - Y2 - W2 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (Y1 > Y2 && Y1 + W1 < Y2 + W2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y1 - Y2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2;
					new_snip.Y = Y1 + W1 + padding;
					new_snip.Length_mm = L2;
					new_snip.Width_mm = Y2 + W2 - Y1 - W1 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (Y1 > Y2 && Y1 + W1 > Y2 + W2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = Y2 + W2 - Y1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y1 - Y2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1;
					new_snip.Y = Y2 + W2 + padding;
					new_snip.Length_mm = L1;
					new_snip.Width_mm = Y1 + W1 - Y2 - W2 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (Y1 < Y2 && Y1 + W1 < Y2 + W2)
				{
					Snips[Snip1].X = X1;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = Y1 + W1 - Y2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y2 - Y1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2;
					new_snip.Y = Y1 + W1 + padding;
					new_snip.Length_mm = L2;
					new_snip.Width_mm = Y2 + W2 - Y1 - W1 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
			}
			else if (X1 == X2 + L2 + padding && Y1 + W1 > Y2 && Y1 < Y2 + W2) // Первый отрезок горизонтально справа от второго
			{
				// Mirror of the side-by-side case: Snip1 lies right of Snip2, so the merged area
				// starts at X2.
				if (Y1 == Y2 && W1 == W2) // Отрезки идентичны
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;
					GP.order.NSnips.RemoveAt(Snip2);
				}
				else if (Y1 > Y2 && Y1 + W1 == Y2 + W2) // Первый отрезок строже внутри второго
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y1 - Y2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 == Y2 && W1 < W2) // Первый отразок горизонтален и удален подлине от второго
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y1 + W1 + padding;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y2 + W2 - Y1 - W1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 == Y2 && W1 > W2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1 + W2 + padding;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y1 + W1 - Y2 - W2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 < Y2 && Y1 + W1 == Y2 + W2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y2 - Y1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;
				}
				else if (Y1 < Y2 && Y1 + W1 > Y2 + W2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y2 - Y1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1;
					new_snip.Y = Y2 + W2 + padding;
					new_snip.Length_mm = L1;
					new_snip.Width_mm = Y1 + W1 - Y2 - W2 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (Y1 > Y2 && Y1 + W1 < Y2 + W2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = W1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y1 - Y2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2;
					new_snip.Y = Y1 + W1 + padding;
					new_snip.Length_mm = L2;
					new_snip.Width_mm = Y2 + W2 - Y1 - W1 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (Y1 > Y2 && Y1 + W1 > Y2 + W2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y1;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = Y2 + W2 - Y1;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X2;
					Snips[Snip2].Y = Y2;
					Snips[Snip2].Length_mm = L2;
					Snips[Snip2].Width_mm = Y1 - Y2 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X1;
					new_snip.Y = Y2 + W2 + padding;
					new_snip.Length_mm = L1;
					new_snip.Width_mm = Y1 + W1 - Y2 - W2 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
				else if (Y1 < Y2 && Y1 + W1 < Y2 + W2)
				{
					Snips[Snip1].X = X2;
					Snips[Snip1].Y = Y2;
					Snips[Snip1].Length_mm = L1 + padding + L2;
					Snips[Snip1].Width_mm = Y1 + W1 - Y2;
					Snips[Snip1].full = false;
					Snips[Snip1].Sq = Snips[Snip1].Length_mm * Snips[Snip1].Width_mm;

					Snips[Snip2].X = X1;
					Snips[Snip2].Y = Y1;
					Snips[Snip2].Length_mm = L1;
					Snips[Snip2].Width_mm = Y2 - Y1 - padding;
					Snips[Snip2].full = false;
					Snips[Snip2].Sq = Snips[Snip2].Length_mm * Snips[Snip2].Width_mm;

					Snip new_snip = new Snip();
					new_snip.X = X2;
					new_snip.Y = Y1 + W1 + padding;
					new_snip.Length_mm = L2;
					new_snip.Width_mm = Y2 + W2 - Y1 - W1 - padding;
					new_snip.full = false;
					new_snip.list = Snips[Snip1].list;
					new_snip.nlist = Snips[Snip1].nlist;
					new_snip.Sq = new_snip.Length_mm * new_snip.Width_mm;
					if (new_snip.Length_mm > 0 && new_snip.Width_mm > 0)
					{
						GP.order.NSnips.Add(new_snip);
					}
				}
			}
		}
		// The views are rebuilt because areas may have moved, shrunk, been added or been removed;
		// the old views are still found through the previous DrawedSnips count.
		DrawActiveSnips();
		// Disabled after every attempt, whether or not anything merged, until a new pair is
		// selected.
		CombineButton.interactable = false;
	}

	/// <summary>
	/// Stores the signed page and the cut direction, so that the next editor opening resumes on the
	/// same sheet or offcut copy with the same direction.
	/// </summary>
	private void OnDestroy()
	{
		GP.order.parameters.ActiveEditSheet = ActiveSheet;
		GP.order.parameters.EditCutDirection = Cut;
	}
}
