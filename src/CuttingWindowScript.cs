/*
 * Draws one cutting layout at a time in a Unity UI window: either a full stock sheet or a used
 * offcut, with its placed parts and leftover remnants, all scaled from millimetres by one factor.
 * The current view lives in ActiveSheet, positive for a sheet number and negative for the position
 * of a used offcut. The navigation buttons and the sheets/offcuts toggle change that value and
 * call DrawActiveSheet, which clears the container and rebuilds it through AddList or AddSnip,
 * then PartToSheet and SnipToSheet. Start must run first, because it fetches the shared
 * GlobalParameters whose order holds all the layout data. The length and width buttons start a red
 * flash that Update fades out, and OnDestroy writes the view back so the next window reopens at
 * the same place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CuttingWindowScript : MonoBehaviour
{
    [SerializeField]
    private Text Header;
    [SerializeField]
    private Text ActiveSheetText;
    [SerializeField]
    private Text FirstSheetText;
    [SerializeField]
    private Text LastSheetText;
    [SerializeField]
    private Text SheetsToggleText;
    [SerializeField]
    private Text SnipsToggleText;
    [SerializeField]
    private Text ButtonLengthText;
    [SerializeField]
    private Text ButtonWidthText;

    [SerializeField]
    private Toggle SheetsToggle;
    [SerializeField]
    private Toggle SnipsToggle;

    [SerializeField]
    private Image BLImage;
    [SerializeField]
    private Image BWImage;
    [SerializeField]
    private Image L1E;
    [SerializeField]
    private Image L2E;
    [SerializeField]
    private Image W1E;
    [SerializeField]
    private Image W2E;
    [SerializeField]
    private Image SL1;
    [SerializeField]
    private Image SL2;
    [SerializeField]
    private Image SW1;
    [SerializeField]
    private Image SW2;

    [SerializeField]
    private GameObject CutScroll;
    [SerializeField]
    private GameObject Container;
    [SerializeField]
    private GameObject SheetPrefab;
    [SerializeField]
    private GameObject PartPrefab;
    [SerializeField]
    private GameObject SnipPrefab;

    [SerializeField]
    private Sprite Line;
    [SerializeField]
    private Sprite Shtrih;
    [SerializeField]
    private Sprite Slot;

    /// <summary>
    /// Sign-encoded view: 3 means sheet 3, -2 means the second used offcut counted across all
    /// snips, and 0 means nothing is shown.
    /// </summary>
    [SerializeField]
    private int ActiveSheet;
    [SerializeField]
    private int ActiveN_Sheet=1;
    
    private int _activeSheet=1;
    private int _activeSnip=-3;
    /// <summary>
    /// Positions remembered per mode so that SheetsSnips can return to the last sheet or offcut;
    /// they start at sheet 1 and offcut 1 (-1).
    /// </summary>
    private int _SavedActiveSheet = 1;
    private int _SavedActiveSnip = -1;
    private int _SavedActiveSnipID = -1;
    private int _SavedActiveSnip_NLIST = -1;
    private int MaxSheetLength = 2500;
    private int MaxSheetWidth = 1800;
    
    /// <summary>
    /// Index into GP.order.Snips and the 1-based copy number of the offcut drawn last; AddSnip sets
    /// both, and they are -1 when no offcut has been resolved.
    /// </summary>
    public int ActiveSnipID = -1;
    public int ActiveSnip_NList = -1;

    private GlobalParameters GP;
    private WindowsManager WM;

    /// <summary>
    /// Set by the length or width button and cleared by Update once its flash has faded.
    /// </summary>
    private bool ButtonLClicked = false;
    private bool ButtonWClicked = false;

    /// <summary>
    /// Screen units per millimetre, shared by every placement calculation; see GetScK.
    /// </summary>
    private float ScK;
    /// <summary>
    /// Uniform scale of Container, changed in steps of 0.2 by the zoom buttons.
    /// </summary>
    private float zoom = 1;
    /// <summary>
    /// Flash progress for each button, advanced in Update and reset to 0 on each click.
    /// </summary>
    private float lengthFade, widthFade;

    /// <summary>
    /// Sheet or offcut object built by the last AddList or AddSnip; parts and remnants are parented
    /// to it.
    /// </summary>
    private GameObject List;

    // Use this for initialization
    void Start()
    {
        // Both components sit on the object named GI, and every later method reads order data
        // through GP.
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();

        gameObject.name = "CutWindow";

        Localization();

        // Value stored by OnDestroy when the window last closed; its sign picks sheet or offcut
        // mode below.
        ActiveSheet = GP.order.parameters.ActiveSheet;

        // Each toggle becomes usable only when the order has something of that kind to show.
        if (GP.order.UsedSnipsCount > 0)
        {
            SnipsToggle.interactable = true;
        }

        if (GP.order.SheetCount > 0)
        {
            SheetsToggle.interactable = true;
        }

        if (ActiveSheet > 0)
        {
            SheetsToggle.isOn = true;
            SheetsToggleText.color = Color.white;
            SnipsToggleText.color = Color.black;
            ActiveSheetText.text = string.Empty + ActiveSheet;
            FirstSheetText.text = "1";
            LastSheetText.text = string.Empty + GP.order.SheetCount;
        }
        else if (ActiveSheet < 0)
        {
            // In offcut mode, the counter shows -ActiveSheet, the position that DrawActiveSheet reads.
            ActiveSheetText.text = string.Empty + (ActiveSheet*-1);
            // The toggle's handler reads the offcut position from _SavedActiveSnip.
            _SavedActiveSnip = ActiveSheet;
            SnipsToggle.isOn = true;
            SheetsToggleText.color = Color.black;
            SnipsToggleText.color = Color.white;
            FirstSheetText.text = "1";
            LastSheetText.text = string.Empty + GP.order.UsedSnipsCount;
        }

        // With no stored view, sheet 1 is preferred; failing that, the first snip with nCutted
        // above 0; with neither, ActiveSheet stays 0 and the check at the end draws nothing.
        if (ActiveSheet == 0)
        {
            if (GP.order.SheetCount > 0)
            {
                ActiveSheet = 1;
                ActiveSheetText.text = string.Empty + ActiveSheet;
                FirstSheetText.text = "1";
                LastSheetText.text = string.Empty + GP.order.SheetCount;
                SheetsToggle.isOn = true;
                SheetsToggleText.color = Color.white;
                SnipsToggleText.color = Color.black;
            }
            else
            {
                if (GP.order.UsedSnipsCount > 0)
                {
                    for (int i = 0; i < GP.order.Snips.Count; i++)
                    {
                        if (GP.order.Snips[i].nCutted > 0)
                        {
                            // Opens the first used offcut, position 1, stored as -1.
                            ActiveSheet = -1;
                            ActiveSheetText.text = string.Empty + (ActiveSheet * -1);
                            FirstSheetText.text = "1";
                            LastSheetText.text = string.Empty + GP.order.UsedSnipsCount;
                            SnipsToggle.isOn = true;
                            SheetsToggleText.color = Color.black;
                            SnipsToggleText.color = Color.white;
                            // Setting i to Count ends the loop after the first used offcut.
                            i = GP.order.Snips.Count;
                        }
                    }
                }
            }
        }

        Vector2 MaxSW = MyUtils.GetMaxLengthAndWidth(GP.order);

        MaxSheetLength = Mathf.RoundToInt(MaxSW.x);
        MaxSheetWidth = Mathf.RoundToInt(MaxSW.y);

        // The scale must exist before the first draw; every redraw recomputes it as well.
        ScK = GetScK();
        
        // A view of 0 has no layout to draw.
        if(ActiveSheet != 0)DrawActiveSheet(ActiveSheet);
        
    }

    /// <summary>
    /// Labels are read from the GP.Lng table by fixed index.
    /// </summary>
    private void Localization()
    {
        Header.text = GP.Lng[38];
        SheetsToggleText.text = GP.Lng[42];
        SnipsToggleText.text = GP.Lng[34];
    }

    /// <summary>
    /// Fits a full sheet into the scroll area minus a 50-unit margin on each axis and takes the
    /// tighter ratio, preferring kx unless ky is smaller by more than 0.001. Example: a 1050×650
    /// area and a 2500×1250 mm sheet give kx = 1000/2500 = 0.4 and ky = 600/1250 = 0.48, so 0.4 is
    /// returned. Offcuts are drawn at this same sheet-based scale.
    /// </summary>
    private float GetScK()
    {
        float outK;
        
        Rect CutScRect = CutScroll.GetComponent<RectTransform>().rect;
        float kx = (CutScRect.width - 50) / GP.order.parameters.ListLength_mm;
        float ky = (CutScroll.GetComponent<RectTransform>().rect.height - 50) / GP.order.parameters.ListWidth_mm;
        if (kx - ky <= 0.001F)
        {
            outK = kx;
        }
        else
        {
            outK = ky;
        }

        return outK;
    }

    /// <summary>
    /// Turns a 1-based offcut position N into (snip index, copy number) by walking Snips with
    /// nCutted above 0 and adding up their counts. Example: nCutted of 2, 0, 3 and N = 4 gives 2
    /// after the first snip, skips the second, and then 2 + 3 ≥ 4 yields (2, 4 − 2 = 2). If N is
    /// beyond the total, both values stay -1.
    /// </summary>
    private Vector2 GetIndexesForSnip(int N)
    {
        Vector2 Result = new Vector2();
        int Nalltemp = 0;
        int idSnip = -1;
        int nSnipList = -1;
        for (int i = 0; i < GP.order.Snips.Count; i++)
        {
            if (GP.order.Snips[i].nCutted > 0)
            {
                if (GP.order.Snips[i].nCutted + Nalltemp < N)
                {
                    Nalltemp = GP.order.Snips[i].nCutted + Nalltemp;
                }
                else
                {
                    if (GP.order.Snips[i].nCutted + Nalltemp >= N)
                    {
                        idSnip = i;
                        nSnipList = N - Nalltemp;
                        i = GP.order.Snips.Count;
                    }
                }
            }
        }

        Result.x = idSnip;
        Result.y = nSnipList;

        return Result;
    }

    /// <summary>
    /// Rebuilds the view for copy NList of offcut Snips[ID], drawing the remnants and parts whose
    /// placement is encoded for that offcut. The public ID fields are updated even when the guard
    /// below fails, so an invalid pair leaves the old drawing on screen while recording -1 values.
    /// </summary>
    public void AddSnip(int ID, int NList)
    {
        Debug.Log("Editor Add Snip Start ID = " + (ID) + " nlist = " +NList);

        ActiveSnipID = ID;
        ActiveSnip_NList = NList;

        if (ID >= 0 && NList > 0)
        {
            LastSheetText.text = string.Empty + GP.order.UsedSnipsCount;

            int childCount = Container.transform.childCount;
            // DestroyImmediate removes the child at once and shifts the indices down, so deleting
            // child 0 childCount times empties the container.
            for (int i = 0; i < childCount; i++)
            {
                DestroyImmediate(Container.transform.GetChild(0).gameObject);
            }

            ScK = GetScK();

            List = Instantiate(SheetPrefab);
            List.name = "list" + (ID) + "_" + NList;
            List.transform.SetParent(Container.transform, false);

            // Find returns the label inside the sheet just created; renaming it keeps later
            // lookups for the same name from returning this one.
            GameObject ListText = GameObject.Find("ListText");
            ListText.name = "listtext" + (ID) + "_" + NList;
            ListText.GetComponent<Text>().text = GP.order.Snips[ID]._length + "X" + GP.order.Snips[ID]._width + " - " + (NList) + " (" + GP.order.Snips[ID].nCutted + ")";

            // Centres the offcut horizontally and places its top 40 units below the container top.
            // Example: a 1050-wide area, a 2000 mm offcut and ScK 0.4 give a drawn width of 800
            // and an offset of 125.
            float offset = (CutScroll.GetComponent<RectTransform>().rect.width - GP.order.Snips[ID].Length_mm*ScK) / 2;
            List.GetComponent<RectTransform>().offsetMax = new Vector2(offset + GP.order.Snips[ID].Length_mm * ScK, -40);
            List.GetComponent<RectTransform>().offsetMin = new Vector2(offset, -(GP.order.Snips[ID].Width_mm * ScK) - 40);

            Debug.Log("Editor Add Snip Draw Parts And Snips");

            // Placements on offcuts store list as -(ID + 2), so Snips[0] appears as -2, and nlist
            // picks the copy. Remnants are added before parts, so parts render above them.
            for (int i = 0; i < GP.order.NSnips.Count; i++)
            {
                if (((GP.order.NSnips[i].list * -1) - 2 == ID) && GP.order.NSnips[i].nlist == NList)
                {
                    SnipToSheet(i, List);
                }
            }

            for (int i = 0; i < GP.order.Parts.Count; i++)
            {
                for (int j = 0; j < GP.order.Parts[i].Amount; j++)
                {
                    if (((GP.order.Parts[i].Coords[j].list * -1) - 2 == ID) && GP.order.Parts[i].Coords[j].nlist == NList)
                    {
                        PartToSheet(i, j, List);
                    }
                }
            }
       }
    }

    /// <summary>
    /// Clears the container and creates a full-size sheet object for sheet AS, using the same
    /// centring and 40-unit top gap as AddSnip, then updates the position and total counters. Parts
    /// are not added here.
    /// </summary>
    public void AddList(int AS)
    {
        int childCount = Container.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            DestroyImmediate(Container.transform.GetChild(0).gameObject);
        }

        ScK = GetScK();

        List = Instantiate(SheetPrefab);
        List.name = "list" + (AS);
        List.transform.SetParent(Container.transform, false);

        GameObject ListText = GameObject.Find("ListText");
        ListText.name = "listtext" + (AS);
        ListText.GetComponent<Text>().text = GP.order.parameters._ListLength + "X" + GP.order.parameters._ListWidth + " - " + (AS) + " (" + GP.order.SheetCount + ")";

        float offset = (CutScroll.GetComponent<RectTransform>().rect.width - GP.order.parameters.ListLength_mm * ScK) / 2;
        List.GetComponent<RectTransform>().offsetMax = new Vector2(offset + GP.order.parameters.ListLength_mm * ScK, -40);
        List.GetComponent<RectTransform>().offsetMin = new Vector2(offset, -(GP.order.parameters.ListWidth_mm * ScK) - 40);

        ActiveSheetText.text = string.Empty + AS;
        LastSheetText.text = string.Empty + GP.order.SheetCount;

    }


    /// <summary>
    /// Sends positive views to AddList plus every part and remnant whose list equals AS, and
    /// negative views through GetIndexesForSnip to AddSnip. When the matching count is 0, nothing
    /// is redrawn.
    /// </summary>
    private void DrawActiveSheet(int AS)
    {
        if (AS > 0 && GP.order.SheetCount > 0)
        {
            AddList(AS);


            for (int i = 0; i < GP.order.Parts.Count; i++)
            {
                for (int j = 0; j < GP.order.Parts[i].Amount; j++)
                {
                    if (GP.order.Parts[i].Coords[j].list == AS)
                    {
                        PartToSheet(i, j, List);
                    }
                }
            }

            for (int i = 0; i < GP.order.NSnips.Count; i++)
            {
                if (GP.order.NSnips[i].list == AS)
                {
                    SnipToSheet(i, List);
                }
            }
        }
        else if (AS < 0 && GP.order.UsedSnipsCount > 0)
        {
            Debug.Log("Editor Draw Snip");
            // The offcut position is -AS, so view -4 looks up the fourth used offcut.
            Vector2 TempID = GetIndexesForSnip(AS * -1);

            AddSnip((int)TempID.x, (int)TempID.y);

            ActiveSheetText.text = string.Empty + (AS * -1);
        }
    }

    /// <summary>
    /// Zoom in has no upper limit.
    /// </summary>
    public void ZoomPlus()
    {
        zoom = zoom + 0.2f;
        Container.transform.localScale = new Vector3(zoom, zoom, zoom);
    }

    /// <summary>
    /// Zoom out stops at 0.8: from 1.0 one step reaches 0.8 and further steps stay there.
    /// </summary>
    public void ZoomMinus()
    {
        zoom = zoom - 0.2f;
        if (zoom - 0.8f <= 0)
        {
            zoom = 0.8f;
        }
        Container.transform.localScale = new Vector3(zoom, zoom, zoom);
    }


    /// <summary>
    /// Swaps the length and width button labels and the marker sprites of the two sides, then
    /// flashes both buttons so the swap is visible.
    /// </summary>
    public void ChangeSizes()
    {
        string temp = ButtonLengthText.text;
        ButtonLengthText.text = ButtonWidthText.text;
        ButtonWidthText.text = temp;

        var tempsprite = L1E.sprite;
        var tempsprite2 = L2E.sprite;

        L1E.sprite = W1E.sprite;
        L2E.sprite = W2E.sprite;
        W1E.sprite = tempsprite;
        W2E.sprite = tempsprite2;

        var tempsprite3 = SL1.sprite;
        var tempsprite4 = SL2.sprite;

        SL1.sprite = SW1.sprite;
        SL2.sprite = SW2.sprite;
        SW1.sprite = tempsprite3;
        SW2.sprite = tempsprite4;

        ButtonLClick();
        ButtonWClick();

    }

    /// <summary>
    /// Builds one placed part, copy co of Parts[id], inside the given sheet object: places it for
    /// the order's start corner, fills its size and number labels, optionally tints it, and hands
    /// it to its PartCutScript.
    /// </summary>
    private void PartToSheet(int id, int co, GameObject List)
    {

        // Thresholds in millimetres, compared with the unscaled part size, that pick the label
        // layout below.
        const int xSize = 120;
        const int ySize = 120;

        GameObject PartObject = Instantiate(PartPrefab);
        PartObject.name = "part_" + (id) + "_" + (co);
        PartObject.transform.SetParent(List.transform, false);

        // The prefab's children share fixed names, so each one is found and renamed with id and co
        // at once; otherwise the next part's Find could return this part's label.
        GameObject lengthPartText = GameObject.Find("lengthText");
        lengthPartText.name = "lengthPartText_" + id + "_" + co;

        GameObject widthPartText = GameObject.Find("widthText");
        widthPartText.name = "widthPartText_" + id + "_" + co;

        GameObject HNPartText = GameObject.Find("HNText");
        HNPartText.name = "HNPartText_" + id + "_" + co;

        GameObject VNPartText = GameObject.Find("VNText");
        VNPartText.name = "VNPartText_" + id + "_" + co;

        int x = GP.order.Parts[id].Coords[co].X;
        int y = GP.order.Parts[id].Coords[co].Y;
        int length;
        int width;
        string _length;
        string _width;

        // A turned part lies rotated, so its length and width and their display strings are
        // swapped.
        if (GP.order.Parts[id].Coords[co].isTurn)
        {
            length = GP.order.Parts[id].Width_mm;
            width = GP.order.Parts[id].Length_mm;
            _width = GP.order.Parts[id]._length;
            _length = GP.order.Parts[id]._width;
        }
        else
        {
            width = GP.order.Parts[id].Width_mm;
            length = GP.order.Parts[id].Length_mm;
            _length = GP.order.Parts[id]._length;
            _width = GP.order.Parts[id]._width;
        }

        int ListLength;
        int ListWidth;

        // Positions are measured inside the host, so the host's size is needed for the corners
        // counted from the right or bottom; a negative list decodes to Snips[-list - 2].
        if (GP.order.Parts[id].Coords[co].list < 0)
        {
            ListLength = GP.order.Snips[((GP.order.Parts[id].Coords[co].list)*-1) - 2].Length_mm;
            ListWidth = GP.order.Snips[((GP.order.Parts[id].Coords[co].list) * -1) - 2].Width_mm;
        }
        else
        {
            ListLength = GP.order.parameters.ListLength_mm;
            ListWidth = GP.order.parameters.ListWidth_mm;
        }

        // StartPoint sets the corner that x and y are measured from: LEFT corners count x from the
        // left edge, RIGHT corners from the right edge (ListLength − x), UP counts y down from the
        // top and DOWN counts it up from the bottom (−ListWidth + y).
        switch (GP.order.parameters.StartPoint)
            {
                case Constants.LEFT_UP:
                    PartObject.GetComponent<RectTransform>().offsetMax = new Vector2(length * ScK + x * ScK, -y * ScK);
                    PartObject.GetComponent<RectTransform>().offsetMin = new Vector2(x * ScK, -width * ScK - y * ScK);
                    break;
                case Constants.LEFT_DOWN:
                    // Example: a 1250 mm high sheet, y = 100, part width 300 and ScK 0.4 put the
                    // bottom edge at (−1250 + 100)·0.4 = −460 and the top at (−1250 + 400)·0.4 =
                    // −340.
                    PartObject.GetComponent<RectTransform>().offsetMax = new Vector2((length + x) * ScK, (-ListWidth + y + width) * ScK);
                    PartObject.GetComponent<RectTransform>().offsetMin = new Vector2(x * ScK, -ListWidth * ScK + y * ScK);
                    break;
                case Constants.RIGHT_UP:
                    PartObject.GetComponent<RectTransform>().offsetMax = new Vector2((ListLength - x) * ScK, -y * ScK);
                    PartObject.GetComponent<RectTransform>().offsetMin = new Vector2((ListLength - x - length) * ScK, (-width - y) * ScK);
                    break;
                case Constants.RIGHT_DOWN:
                    PartObject.GetComponent<RectTransform>().offsetMax = new Vector2((ListLength - x) * ScK, (-ListWidth + y + width) * ScK);
                    PartObject.GetComponent<RectTransform>().offsetMin = new Vector2((ListLength - x - length) * ScK, (-ListWidth + y) * ScK);
                    break;
            }

        lengthPartText.GetComponent<Text>().text = _length;

        // Only the x of offsetMin follows the part's scaled width; its y is read back, so the
        // prefab's vertical placement is kept.
        widthPartText.GetComponent<RectTransform>().offsetMin = new Vector2(-width * ScK, widthPartText.GetComponent<RectTransform>().offsetMin.y);
        widthPartText.GetComponent<Text>().text = _width;

        // The large case keeps the prefab's default font sizes, since each part is a fresh
        // instance; only the smaller cases shrink them.
        if (length >= xSize && width >= ySize)
        {
            lengthPartText.GetComponent<Text>().text = string.Empty + _length;

            widthPartText.GetComponent<Text>().text = string.Empty + _width;

            HNPartText.GetComponent<Text>().text = "N " + GP.order.Parts[id].Npart;

            VNPartText.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            if (length >= xSize && width < ySize)
            {
                lengthPartText.GetComponent<Text>().fontSize = 12;
                widthPartText.GetComponent<Text>().fontSize = 8;
                HNPartText.GetComponent<Text>().fontSize = 9;
                VNPartText.GetComponent<Text>().fontSize = 9;

                lengthPartText.GetComponent<Text>().text = string.Empty + _length;

                widthPartText.GetComponent<Text>().text = string.Empty + _width;

                HNPartText.GetComponent<Text>().text = "N " + GP.order.Parts[id].Npart;

                VNPartText.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                // A part that is narrow along its length but tall moves its number to the VN label
                // instead of HN.
                if (length < xSize && width >= ySize)
                {
                    lengthPartText.GetComponent<Text>().fontSize = 8;
                    widthPartText.GetComponent<Text>().fontSize = 12;
                    HNPartText.GetComponent<Text>().fontSize = 9;
                    VNPartText.GetComponent<Text>().fontSize = 9;

                    lengthPartText.GetComponent<Text>().text = string.Empty + _length;

                    widthPartText.GetComponent<Text>().text = string.Empty + _width;

                    HNPartText.GetComponent<Text>().text = string.Empty;

                    VNPartText.GetComponent<Text>().text = "N " + GP.order.Parts[id].Npart;
                }
                else
                {
                    // When both sides are under 120 mm every font shrinks, and the number is
                    // written without a space.
                    if (length < xSize && width < ySize)
                    {
                        lengthPartText.GetComponent<Text>().fontSize = 8;
                        widthPartText.GetComponent<Text>().fontSize = 8;
                        HNPartText.GetComponent<Text>().fontSize = 8;
                        VNPartText.GetComponent<Text>().fontSize = 10;

                        lengthPartText.GetComponent<Text>().text = string.Empty + _length;

                        widthPartText.GetComponent<Text>().text = string.Empty + _width;

                        HNPartText.GetComponent<Text>().text = "N" + GP.order.Parts[id].Npart;

                        VNPartText.GetComponent<Text>().text = string.Empty;
                    }
                }
            }
        }

        if (GP.order.parameters.ColorON)
        {
            PartObject.GetComponent<Image>().color = GP.order.Parts[id].color;
        }

        // The indexes are set on the PartCutScript before onDraw runs.
        PartObject.GetComponent<PartCutScript>().iPart = id;
        PartObject.GetComponent<PartCutScript>().coPart = co;
        PartObject.GetComponent<PartCutScript>().onDraw(id, co);

    }

    /// <summary>
    /// Draws leftover remnant io of NSnips on the given sheet object, placed by the same corner
    /// rules as PartToSheet. It also overwrites the remnant's _length and _width in the shared
    /// order with strings converted from millimetres to the order's units.
    /// </summary>
    private void SnipToSheet(int io, GameObject list)
    {
        // In millimetres: a size label is shown only when both sides exceed 99 mm, otherwise both
        // labels are blanked. A side of exactly 99 matches none of the branches below, so the
        // prefab's own text stays.
        float TL = 99f;
        float TW = 99f;

        int Lth = GP.order.NSnips[io].Length_mm;
        int Wth = GP.order.NSnips[io].Width_mm;

        Debug.Log(io + "SniptoList " + Lth);

        int x = GP.order.NSnips[io].X;
        int y = GP.order.NSnips[io].Y;

        GameObject SnipObject = Instantiate(SnipPrefab);
        SnipObject.name = "snip" + io;
        SnipObject.transform.SetParent(list.transform, false);

        int Nlength;
        int Nwidth;

        // As with parts, a negative list decodes to Snips[-list - 2], whose size the right and
        // bottom corners need.
        if (GP.order.NSnips[io].list < 0)
        {
            int id = ((GP.order.NSnips[io].list) * -1) - 2;
            Nlength = GP.order.Snips[id].Length_mm;
            Nwidth = GP.order.Snips[id].Width_mm;
        }
        else
        {
            Nlength = GP.order.parameters.ListLength_mm;
            Nwidth = GP.order.parameters.ListWidth_mm;
        }

        switch (GP.order.parameters.StartPoint)
        {
            case Constants.LEFT_UP:
                SnipObject.GetComponent<RectTransform>().offsetMax = new Vector2(Lth * ScK + x * ScK, -y * ScK);
                SnipObject.GetComponent<RectTransform>().offsetMin = new Vector2(x * ScK, -Wth * ScK - y * ScK);
                break;
            case Constants.LEFT_DOWN:
                SnipObject.GetComponent<RectTransform>().offsetMax = new Vector2((Lth + x) * ScK, (-Nwidth + y + Wth) * ScK);
                SnipObject.GetComponent<RectTransform>().offsetMin = new Vector2(x * ScK, -Nwidth * ScK + y * ScK);
                break;
            case Constants.RIGHT_UP:
                SnipObject.GetComponent<RectTransform>().offsetMax = new Vector2((Nlength - x) * ScK, -y * ScK);
                SnipObject.GetComponent<RectTransform>().offsetMin = new Vector2((Nlength - x - Lth) * ScK, (-Wth - y) * ScK);
                break;
            case Constants.RIGHT_DOWN:
                SnipObject.GetComponent<RectTransform>().offsetMax = new Vector2((Nlength - x) * ScK, (-Nwidth + y + Wth) * ScK);
                SnipObject.GetComponent<RectTransform>().offsetMin = new Vector2((Nlength - x - Lth) * ScK, (-Nwidth + y) * ScK);
                break;
        }


        // Renamed for the same reason as the part labels, so the next remnant's Find calls reach
        // that remnant's children.
        GameObject SnipFon = GameObject.Find("SnipPrefabFon");
        SnipFon.name = "snipFon" + io;

        GameObject SlengthText = GameObject.Find("SlengthText");
        SlengthText.name = "lengthsnipText" + io;

        GameObject SwidthText = GameObject.Find("SwidthText");
        SwidthText.name = "widthsnipText" + io;

        SwidthText.GetComponent<RectTransform>().offsetMin = new Vector2(-Wth * ScK, SwidthText.GetComponent<RectTransform>().offsetMin.y);

        GP.order.NSnips[io]._length = MyUtils.ConvertSize((GP.order.NSnips[io].Length_mm).ToString(), Constants.UNITS_MM, GP.order.parameters.Units);
        GP.order.NSnips[io]._width = MyUtils.ConvertSize((GP.order.NSnips[io].Width_mm).ToString(), Constants.UNITS_MM, GP.order.parameters.Units);


        if ((Lth > TL) && (Wth > TW))
        {
            SlengthText.GetComponent<Text>().text = GP.order.NSnips[io]._length;
            SwidthText.GetComponent<Text>().text = GP.order.NSnips[io]._width;
        }
        else
        {
            if ((Lth > TL) && (Wth < TW))
            {
            SlengthText.GetComponent<Text>().text = string.Empty;
            SwidthText.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                if ((Lth < TL) && (Wth > TW))
                {
                    SlengthText.GetComponent<Text>().text = string.Empty;
                    SwidthText.GetComponent<Text>().text = string.Empty;
                }
                else
                {
                    if ((Lth < TL) && (Wth < TW))
                    {
                    SlengthText.GetComponent<Text>().text = string.Empty;
                    SwidthText.GetComponent<Text>().text = string.Empty;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Sheets move up to SheetCount, while offcuts move toward −UsedSnipsCount. The two checks
    /// cannot both fire, because a positive view stays positive.
    /// </summary>
    public void ForwardSheetClick()
    {
        if (ActiveSheet > 0)
        {
            if (ActiveSheet < GP.order.SheetCount)
            {
                ActiveSheet = ActiveSheet + 1;
                DrawActiveSheet(ActiveSheet);
            }
        }
        if (ActiveSheet < 0)
        {
            if (ActiveSheet * -1 < GP.order.UsedSnipsCount)
            {
                ActiveSheet = ActiveSheet - 1;
                DrawActiveSheet(ActiveSheet);
            }
        }
    }

    /// <summary>
    /// Jumps to the last sheet, or to −UsedSnipsCount in offcut mode; a view of 0 is left alone.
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
            ActiveSheet = GP.order.UsedSnipsCount * -1;
            DrawActiveSheet(ActiveSheet);
        }
    }

    /// <summary>
    /// A sheet view is clamped at 1 and redrawn even when it is already there. The offcut branch
    /// runs only below −1, so −1 is the first offcut.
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
    /// Goes to sheet 1 or offcut −1 depending on the current sign.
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
    /// Handles the sheets/offcuts toggle by saving the position of the mode being left and
    /// restoring the other mode's saved position. Example: on sheet 3, switching to offcuts stores
    /// 3 and shows −1, the default; switching back stores −1 and shows sheet 3 again.
    /// </summary>
    public void SheetsSnips()
    {
        if (SheetsToggle.isOn)
        {
            SheetsToggleText.color = Color.white;
            SnipsToggleText.color = Color.black;
            if (ActiveSheet > 0)
            {
                _SavedActiveSnip = -1;
            }
            else
            {
                _SavedActiveSnip = ActiveSheet;
            }
            _SavedActiveSnipID = ActiveSnipID;
            _SavedActiveSnip_NLIST = ActiveSnip_NList;

            ActiveSheet = _SavedActiveSheet;

            DrawActiveSheet(ActiveSheet);
        }else
        {
            // A non-positive view is not saved as a sheet position, so _SavedActiveSheet keeps its
            // last sheet.
            if (SnipsToggle.isOn)
            {
                SheetsToggleText.color = Color.black;
                SnipsToggleText.color = Color.white;
                if (ActiveSheet > 0)
                {
                    _SavedActiveSheet = ActiveSheet;
                }

                ActiveSnipID = _SavedActiveSnipID;
                ActiveSnip_NList = _SavedActiveSnip_NLIST;

                ActiveSheet = _SavedActiveSnip;

                DrawActiveSheet(ActiveSheet);
            }
        }
    }

    /// <summary>
    /// Turns the length button and its four markers red and restarts the fade that Update runs.
    /// </summary>
    public void ButtonLClick()
    {
        ButtonLClicked = true;
        BLImage.color = Color.red;
        ButtonLengthText.color = Color.white;
        L1E.color = Color.red;
        L2E.color = Color.red;
        SL1.color = Color.red;
        SL2.color = Color.red;
        lengthFade = 0f;
    }

    /// <summary>
    /// Same as ButtonLClick, for the width button and its markers.
    /// </summary>
    public void ButtonWClick()
    {
        ButtonWClicked = true;
        BWImage.color = Color.red;
        ButtonWidthText.color = Color.white;
        W1E.color = Color.red;
        W2E.color = Color.red;
        SW1.color = Color.red;
        SW2.color = Color.red;
        widthFade = 0f;
    }

    /// <summary>
    /// Runs each flash from its click: at 0.75 per second the colours hold red for about 0.67 s
    /// (fade 0.5), then go from (1, 0.5, 0.5) toward white while the text darkens from 0.5 grey,
    /// and at fade 0.9, about 1.2 s after the click, everything resets to white with black text.
    /// </summary>
    void Update()
    {
        if (ButtonLClicked)
        {
            lengthFade = lengthFade + (Time.deltaTime*0.75f);
            if (lengthFade >= 0.5f)
            {
                Color C = new Color(1, lengthFade, lengthFade, 1);
                BLImage.color = C;
                L1E.color = C;
                L2E.color = C;
                SL1.color = C;
                SL2.color = C;
                ButtonLengthText.color = new Color(1-lengthFade, 1-lengthFade, 1-lengthFade, 1);

                if (lengthFade >= 0.9f)
                {
                    lengthFade = 0f;
                    BLImage.color = Color.white;
                    L1E.color = Color.white;
                    L2E.color = Color.white;
                    SL1.color = Color.white;
                    SL2.color = Color.white;
                    ButtonLengthText.color = Color.black;
                    ButtonLClicked = false;
                }
            }
        }

        if (ButtonWClicked)
        {
            widthFade = widthFade + (Time.deltaTime * 0.75f);
            if (widthFade >= 0.5f)
            {
                Color C2 = new Color(1, widthFade, widthFade, 1);
                BWImage.color = C2;
                W1E.color = C2;
                W2E.color = C2;
                SW1.color = C2;
                SW2.color = C2;
                ButtonWidthText.color = new Color(1 - widthFade, 1 - widthFade, 1 - widthFade, 1);

                if (widthFade >= 0.9f)
                {
                    widthFade = 0f;
                    BWImage.color = Color.white;
                    W1E.color = Color.white;
                    W2E.color = Color.white;
                    SW1.color = Color.white;
                    SW2.color = Color.white;
                    ButtonWidthText.color = Color.black;
                    ButtonWClicked = false;
                }
            }
        } 
    }

    /// <summary>
    /// Start reads this value next time, so the window reopens on the same sheet or offcut.
    /// </summary>
    void OnDestroy()
    {
        GP.order.parameters.ActiveSheet = ActiveSheet;
    }
}
