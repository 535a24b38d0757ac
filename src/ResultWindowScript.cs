/*
 * Builds the results screen for the current cutting order. In Start it reads the shared order from
 * the GlobalParameters on the "GI" object, fills the localized labels and fixes a
 * millimetre-to-pixel scale, then either draws the layouts or opens the start-results window when
 * the order has changed or still has unplaced parts. Drawing clears the scroll container and adds,
 * in order, a warning row, the offcut rows, one panel per sheet with its parts and new offcuts,
 * and finally the summary table. Prefab children are located with GameObject.Find by their prefab
 * names and renamed at once, so each instance must be renamed before the next one is created. A
 * placement's list value picks its panel: positive values are 1-based sheet numbers and a negative
 * value -(i+2) points to offcut i.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultWindowScript : MonoBehaviour
{
    /// <summary>
    /// Only its RectTransform size is used, by GetScK, to fit a sheet into the visible area.
    /// </summary>
    [SerializeField] private GameObject ResultScroll;
    [SerializeField] private Text ResultTitle;
    [SerializeField] private Text TableTitle;
    [SerializeField] private Text SheetSizeTitle;
    [SerializeField] private Text SheetsCountTitle;
    [SerializeField] private Text SheetSqTitle;
    [SerializeField] private Text SheetsSqsTitle;
    [SerializeField] private Text SnipsCountTitle;
    [SerializeField] private Text SnipsSqTitle;
    [SerializeField] private Text LCutTitle;
    [SerializeField] private Text PartsCountTitle;
    [SerializeField] private Text PartsSqTitle;
    [SerializeField] private Text SqNewSnipsTitle;
    [SerializeField] private Text SqWasteTitle;
    [SerializeField] private Text LEdging1Title;
    [SerializeField] private Text LEdging2Title;
    [SerializeField] private Text LPAZTitle;

    /// <summary>
    /// Value labels filled by DrawTable; the title fields above get their localized text in
    /// Localization.
    /// </summary>
    [SerializeField] private  Text SheetSize;
    [SerializeField] private  Text SheetsCount;
    [SerializeField] private  Text SheetSq;
    [SerializeField] private  Text SheetsSqs;
    [SerializeField] private  Text SnipsCount;
    [SerializeField] private  Text SnipsSq;
    [SerializeField] private  Text LCut;
    [SerializeField] private  Text PartsCount;
    [SerializeField] private  Text PartsSq;
    [SerializeField] private  Text SqNewSnips;
    [SerializeField] private  Text SqWaste;
    [SerializeField] private  Text LEdging1;
    [SerializeField] private  Text LEdging2;
    [SerializeField] private  Text LPAZ;
    [SerializeField] private  Sprite ResultSprite;
    /// <summary>
    /// Parent of every result row. Its child 0 survives each redraw, and all later children are
    /// destroyed and rebuilt by DrawResult_.
    /// </summary>
    [SerializeField] private  GameObject Container;
    [SerializeField] private  GameObject ListPrefab;
    [SerializeField] private  GameObject PartPrefab;
    [SerializeField] private  GameObject SnipPrefab;
    /// <summary>
    /// Row prefabs for offcuts, two side by side or one alone. They must contain children with the
    /// names DrawTwoSnips and DrawOneSnip look up.
    /// </summary>
    [SerializeField] private  GameObject _2SnipsPrefab;
    [SerializeField] private  GameObject _1SnipPrefab;
    [SerializeField] private  GameObject _SheetsSnipsRow;


    /////////Start Results//
    [SerializeField] private Toggle ColorToggle;
    [SerializeField] private GameObject ResultStart;

    /// <summary>
    /// Holds only the most recently created start window; OnDestroy removes that one.
    /// </summary>
    private GameObject ResultStartWindow=null;
    private GlobalParameters GP = null;
    private WindowsManager  WM = null;
    public Order R_Order = null;
    /// <summary>
    /// These defaults are replaced in Start by MyUtils.GetMaxLengthAndWidth. They set the width of
    /// offcut rows and decide whether two offcuts can share one row.
    /// </summary>
    private int    MaxSheetLength = 2500;
    private int    MaxSheetWidth = 1800;
    private string _sqUnits = string.Empty;
    private string _Units = string.Empty;
    private string _Snips = string.Empty;
    private string _Lists = string.Empty;
    private string _NotPlasedExist = string.Empty;
    /// <summary>
    /// Pixels per millimetre. It is set only in Start, and every size and offset in the drawing
    /// methods is a millimetre value times ScK.
    /// </summary>
    private float ScK = 1; 
    /// <summary>
    /// The order of steps matters: GP must be found before Localization reads GP.Lng, and ScK must
    /// be known before anything is drawn.
    /// </summary>
    void Start()
    {
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        gameObject.name = "ResultsWindow";
        Localization();
        Vector2 Length_Width = MyUtils.GetMaxLengthAndWidth(GP.order);
        MaxSheetLength = Mathf.RoundToInt(Length_Width.x);
        MaxSheetWidth = Mathf.RoundToInt(Length_Width.y);
        ScK = GetScK();
        // When the toggle already shows the stored color setting, drawing starts here. Otherwise
        // only isOn is assigned; Unity raises the toggle's onValueChanged when the value changes,
        // and CheckOrder is not called in this branch.
        if (GP.order.parameters.ColorON == ColorToggle.isOn)
             CheckOrder();
        else
            ColorToggle.isOn = GP.order.parameters.ColorON;
    }
    /// <summary>
    /// Returns true only when it went on to draw. It returns false when the start window was opened
    /// instead, or when an oversized part sent the user to the parts toggle.
    /// </summary>
    private bool CheckOrder()
    {
        bool CheckOrderResults = true;
        bool isBigPartOrSnip = false;
        int checkLength = GP.order.parameters.ListLength_mm;
        int checkWidth = GP.order.parameters.ListWidth_mm;
        int Padding = GP.order.parameters.Padding;
        // The fit check runs only when the sheet parameters were changed. Both limits shrink by
        // twice the padding.
        if (GP.order.ChangeParameters)
        {
            for (int p = 0; p < GP.order.Parts.Count; p++)
            {
                int Length_mm = GP.order.Parts[p].Length_mm;
                int Width_mm = GP.order.Parts[p].Width_mm;
                bool Turn = GP.order.Parts[p].Turn;
                // A part fits if it fits as given, or, when Turn is set, if it fits rotated.
                // Example: sheet 2500x1800 with padding 10 leaves 2480x1780. A 1700x2000 part with
                // Turn set fits rotated (1700 <= 1780, 2000 <= 2480). The same part without Turn
                // is oversized, because 2000 > 1780.
                if (!((!Turn && (Length_mm <= (checkLength - (2 * Padding)) && Width_mm <= (checkWidth - (2 * Padding))))
                      || (Turn && (Length_mm <= (checkWidth - (2 * Padding)) && Width_mm <= (checkLength - (2 * Padding))))
                      || (Turn && (Length_mm <= (checkLength - (2 * Padding)) && Width_mm <= (checkWidth - (2 * Padding))))))
                {
                    isBigPartOrSnip = true;
                    // Setting p to Count ends the loop at the first oversized part.
                    p = GP.order.Parts.Count;
                }
            }
        }
        if (!isBigPartOrSnip)
        {
            // Any change flag, or fewer placed parts than ordered, opens the start-results window
            // instead of drawing stale layouts.
            if (GP.order.ChangeParameters || GP.order.ChangeParts || GP.order.ChangeSnips || GP.order.PartsPlased<GP.order.PartsCount)
            {
                Debug.Log("changes exist");
                ResultStartWindow = Instantiate(ResultStart);
                CheckOrderResults = false;
            }
            else
            {
                if (GP.order.PartsPlased==0)
                {
                    Debug.Log("Parts Plased = 0");
                    // With no changes and nothing placed, a layout is computed with the chosen
                    // algorithm. The returned order replaces GP.order before it is drawn.
                    GP.order = MyUtils.GetMaps(GP.order.parameters.Algoritm,GP.order ,true);
                    DrawResult_();

                }
                else { 
                Debug.Log("Draw Result");
                DrawResult_(); }
            }
            return CheckOrderResults;
        }
        else {
            // An oversized part stops drawing. The toggle named CheckBoxParts is switched on
            // instead.
            GameObject.Find("CheckBoxParts").GetComponent<Toggle>().isOn = true;
            return false;
        }
    }
    /// <summary>
    /// Opens another start-results window. The field now points to this new one only.
    /// </summary>
    public void ReStartResults()
    {
        ResultStartWindow = Instantiate(ResultStart);
    }
    /// <summary>
    /// Needs GP and GP.order to be set. The unit strings depend on whether parameters.Units equals
    /// UNITS_MM; any other value gets the second pair. The edging titles append the order's edging
    /// parameters.
    /// </summary>
    private void Localization()
    {
        _Snips = GP.Lng[34];
        _Lists = GP.Lng[42];
        if (GP.order.parameters.Units==Constants.UNITS_MM)
        {
            _sqUnits = GP.Lng[81];
            _Units = GP.Lng[83];
        }
        else
        {
            _sqUnits = GP.Lng[82];
            _Units = GP.Lng[84];
        }
        _NotPlasedExist = GP.Lng[148];
        ResultTitle.text =GP.Lng[36] ;
        SheetSizeTitle.text = GP.Lng[66];
        SheetsCountTitle.text = GP.Lng[132];
        SheetSqTitle.text = GP.Lng[133];
        SheetsSqsTitle.text = GP.Lng[134];
        SnipsCountTitle.text = GP.Lng[135];
        SnipsSqTitle.text = GP.Lng[136];
        LCutTitle.text = GP.Lng[137];
        PartsCountTitle.text = GP.Lng[138];
        PartsSqTitle.text = GP.Lng[139];
        SqNewSnipsTitle.text = GP.Lng[140];
        SqWasteTitle.text = GP.Lng[141];
        LEdging1Title.text = GP.Lng[142]+" - "+GP.order.parameters.Edging1;
        LEdging2Title.text = GP.Lng[142] + " - " + GP.order.parameters.Edging2;
        LPAZTitle.text = GP.Lng[143];
    }
    /// <summary>
    /// Draws one row with two offcut copies: copy nDrawe1 of offcut io1 and copy nDrawe2 of offcut
    /// io2. The two may be the same offcut. Each image then receives every new offcut and part
    /// whose placement decodes to that offcut and copy number.
    /// </summary>
    private void DrawTwoSnips(Order o, int io1, int io2, int nDrawe1,int nDrawe2)
    {
        Debug.Log("Draw2Snips "+io1+" "+io2);
        GameObject _2Snips = Instantiate(_2SnipsPrefab);
        _2Snips.name = "2Snips223";
        _2Snips.transform.SetParent(Container.transform, false);
        // Find returns the child of the instance just created, because older instances had this
        // child renamed already. Renaming it now keeps the next Find from returning this same
        // object.
        GameObject txt = GameObject.Find("1stSnipText");
        txt.name = "1stStext" + io1+"_"+nDrawe1;
        txt.GetComponent<Text>().text = o.Snips[io1]._length + " X " + o.Snips[io1]._width + " - "+nDrawe1+" (" + o.Snips[io1].nCutted+")";
        txt = GameObject.Find("2ndSnipText");
        txt.name = "2ndStext" + io2 + "_" + nDrawe2;
        txt.GetComponent<Text>().text = o.Snips[io2]._length + " X " + o.Snips[io2]._width + " - " + nDrawe2 + " (" + o.Snips[io2].nCutted + ")";
        GameObject List = GameObject.Find("1stSnip");
        List.name = "1stSnipImage" + io1 + "_" + nDrawe1;
        GameObject List2 = GameObject.Find("2ndSnip");
        List2.name = "2ndSnipImage" + io2 + "_" + nDrawe2;
        // The row is as wide as the widest sheet and as tall as the wider of the two offcuts.
        _2Snips.GetComponent<LayoutElement>().minWidth = MaxSheetLength * ScK;
        if (o.Snips[io1].Width_mm> o.Snips[io2].Width_mm)
            _2Snips.GetComponent<LayoutElement>().minHeight = o.Snips[io1].Width_mm * ScK;
        else
            _2Snips.GetComponent<LayoutElement>().minHeight = o.Snips[io2].Width_mm * ScK ;
        // Each image is centred a quarter of the widest sheet length in from its side, using
        // integer division. Example: MaxSheetLength 2500 and an offcut 1001 long give 625 ± 500,
        // so x runs from 125 to 1125, times ScK.
        List.GetComponent<RectTransform>().offsetMax = new Vector2(((MaxSheetLength / 4) + o.Snips[io1].Length_mm / 2) * ScK, 0);
        List.GetComponent<RectTransform>().offsetMin = new Vector2(((MaxSheetLength / 4) - o.Snips[io1].Length_mm / 2) * ScK, -o.Snips[io1].Width_mm * ScK);
        List2.GetComponent<RectTransform>().offsetMax = new Vector2((MaxSheetLength / 4 + o.Snips[io2].Length_mm / 2) * ScK, 0);
        List2.GetComponent<RectTransform>().offsetMin = new Vector2((MaxSheetLength / 4 - o.Snips[io2].Length_mm / 2) * ScK, -o.Snips[io2].Width_mm * ScK);
        for (int i = 0; i < o.NSnips.Count; i++)
        {
            // The offcut index is decoded as -list - 2. For example, list -5 means offcut 3. nlist
            // must also match, so each placement lands on the right physical copy.
            if (o.NSnips[i].list * -1 - 2 == io1 && o.NSnips[i].nlist == nDrawe1)
             {SnipToList(i, List);}
            else if (o.NSnips[i].list * -1 - 2 == io2 && o.NSnips[i].nlist == nDrawe2)
             SnipToList(i, List2);
        }
        for (int i = 0; i < o.Parts.Count; i++)
        {
            for (int j = 0; j < o.Parts[i].Amount; j++)
            {
                if(o.Parts[i].Coords[j].list * -1 - 2 == io1 && o.Parts[i].Coords[j].nlist == nDrawe1)
                    PartToList(i, j, List);
                else if(o.Parts[i].Coords[j].list * -1 - 2 == io2 && o.Parts[i].Coords[j].nlist == nDrawe2)
                    PartToList(i, j, List2);
            }
        }
        // When io1 equals io2 the counter rises by two, once for each copy drawn in this row.
        o.Snips [io1].nDrawed++;
        o.Snips[io2].nDrawed++;
    }
    /// <summary>
    /// Same as DrawTwoSnips but with one offcut copy, centred at half the widest sheet length
    /// within a full-width row.
    /// </summary>
    private void DrawOneSnip(Order o,int io,int nDrawe)
    {
        GameObject _1Snips = Instantiate(_1SnipPrefab);
        _1Snips.name = "1Snip"+ io + "_" + nDrawe;
        _1Snips.transform.SetParent(Container.transform, false);
        GameObject txt = GameObject.Find("1SnipText");
        txt.name = "1Stext" + io+"_"+nDrawe;
        txt.GetComponent<Text>().text = o.Snips[io]._length + " X " + o.Snips[io]._width + " - "+nDrawe+" (" + o.Snips[io].nCutted + ")";
        GameObject List = GameObject.Find("1SnipImage");
        List.name = "1SImage" + io + "_" + nDrawe;
        _1Snips.GetComponent<LayoutElement>().minWidth = MaxSheetLength * ScK;
        _1Snips.GetComponent<LayoutElement>().minHeight = o.Snips[io].Width_mm * ScK;
        List.GetComponent<RectTransform>().offsetMax = new Vector2(((MaxSheetLength / 2) + o.Snips[io].Length_mm / 2) * ScK, 0);
        List.GetComponent<RectTransform>().offsetMin = new Vector2(((MaxSheetLength / 2) - o.Snips[io].Length_mm / 2) *ScK ,-o.Snips[io].Width_mm *ScK); 
        for (int i = 0; i < o.NSnips.Count; i++)
        {
            if (o.NSnips[i].list * -1 - 2 == io && o.NSnips[i].nlist==nDrawe)
             SnipToList(i, List);
        }
        for (int i = 0; i < o.Parts.Count; i++)
        {
            for (int j = 0; j < o.Parts[i].Amount; j++)
            {
                if(o.Parts[i].Coords[j].list * -1 - 2 == io && o.Parts[i].Coords[j].nlist == nDrawe)
                    PartToList(i, j, List);
            }
        }
        o.Snips[io].nDrawed++;
    }
    /// <summary>
    /// Lists each cut copy of every offcut. Offcuts short enough for half a row are paired, either
    /// with a second copy of the same offcut or with the first other offcut that still has undrawn
    /// copies. nDrawed counts the copies drawn so far.
    /// </summary>
    private void DrawSnips()
    {
        Debug.Log("Draw Snips");
        if (GP.order.Snips.Count > 0)
        {
            GameObject SnipsSheetsText = Instantiate(_SheetsSnipsRow);
            SnipsSheetsText.transform.SetParent(Container.transform, false);
            SnipsSheetsText.GetComponentInChildren<Text>().text = _Snips;
            Order o = GP.order;
            for (int i = 0; i < o.Snips.Count; i++)
            {
                // The counters are reset first, because DrawTwoSnips and DrawOneSnip increment
                // them and a previous draw leaves them full.
                o.Snips[i].nDrawed = 0;
            }
            for (int io = 0; io < o.Snips.Count; io++)
            {
                if (o.Snips[io].nCutted > o.Snips[io].nDrawed)
                {
                    // A copy counts as short when its length plus 50 mm is under half the widest
                    // sheet. Example: with 2500 the half is 1250, so 1199 qualifies (1249 < 1250)
                    // and 1200 does not.
                    if (o.Snips[io].Length_mm + 50 < MaxSheetLength / 2)
                    {
                        if (o.Snips[io].nCutted - o.Snips[io].nDrawed >= 2)
                        {
                            DrawTwoSnips(o,io, io, o.Snips[io].nDrawed + 1, o.Snips[io].nDrawed + 2);
                        }
                        else if (o.Snips[io].nCutted - o.Snips[io].nDrawed == 1)
                        {
                            // The partner is the lowest-indexed other short offcut with copies
                            // left. Its counter advances too, so the outer loop later continues
                            // from its next copy.
                            int io_2 = -1;
                            for (int io1 = 0; io1 < o.Snips.Count; io1++)
                            {
                                if (io != io1  && o.Snips[io1].nCutted > o.Snips[io1].nDrawed && o.Snips[io1].Length_mm+ 50 < MaxSheetLength / 2)
                                { io_2 = io1; io1 = o.Snips.Count;}
                            }
                            if (io_2 != -1)
                            {
                                DrawTwoSnips(o, io, io_2, o.Snips[io].nDrawed + 1, o.Snips[io_2].nDrawed + 1);
                            }
                            else
                            {
                                DrawOneSnip(o,io, o.Snips[io].nDrawed + 1);
                            }
                        }
                    }
                    else
                    {
                        DrawOneSnip (o, io, o.Snips[io].nDrawed + 1);
                    }
                    // The same offcut is visited again until all its cut copies are drawn. This
                    // ends because every visit raises nDrawed by at least one.
                    io--;
                }
            }
        }
    }
    /// <summary>
    /// Fills the summary from MyUtils.GetResultsOrder(GP.order), not from GP.order itself. Areas
    /// are divided by 1000 and then multiplied by 0.001, and lengths are divided by 1000. All are
    /// rounded to 3 places.
    /// </summary>
    private void DrawTable()
    {
        Order o = MyUtils.GetResultsOrder(GP.order);
        SheetSize.text = o.parameters._ListLength+" X "+o.parameters._ListWidth;
        SheetsCount.text = "" + o.SheetCount;
        Debug.Log("Units "+_Units+"  SqUnits "+_sqUnits+"  SQ Inch = "+(float)System.Math.Round(o.SheetSq/10000* Constants.SqFeet,3)+"   SqmKV  = "+(float)System.Math.Round((float)(o.SheetSq/10000),3));    
        if (o.parameters.Units==Constants.UNITS_MM)
        {
            // Example: a 2500x1800 sheet has an area of 4,500,000, which is shown as 4.5 with the
            // area unit.
            SheetSq.text = "" + System.Math.Round(o.SheetSq / 1000 * 0.001f, 3) + " " + _sqUnits;
            SheetsSqs.text = "" + System.Math.Round(o.Sheets_Sq / 1000 * 0.001f, 3) + " " + _sqUnits;
            SnipsCount.text = ""+o.UsedSnipsCount;
            SnipsSq.text = ""+System.Math.Round(o.UsedSnipsSq / 1000 * 0.001f, 3) + " " + _sqUnits;
            LEdging1.text = "" + System.Math.Round(o.L_Edging1  / 1000.0f, 3) + " " + _Units;
            LEdging2.text = "" + System.Math.Round(o.L_Edging2  / 1000.0f, 3) + " " + _Units;
            LPAZ.text = "" + System.Math.Round(o.L_Slots  / 1000.0f, 3) + " " + _Units;
            // With unplaced parts the count shows as "placed(total)" in red. The cut length,
            // new-offcut area and waste labels are not rewritten in that case and keep their
            // previous text.
            if (o.PartsPlased < o.PartsCount)
            {
                PartsCount.text = ""+o.PartsPlased+"("+o.PartsCount+")";
                PartsCount.color = Color.red ;
            }
            else
            {
                LCut.text = "" + System.Math.Round(o.L_Cuts  / 1000.0f, 3) + " " + _Units;
                SqNewSnips.text = "" + System.Math.Round(o.NSnips_Sq / 1000 * 0.001f, 3) + " " + _sqUnits;
                SqWaste.text = "" + System.Math.Round(o.Waste_Sq / 1000 * 0.001f, 3) + " " + _sqUnits;
                PartsCount.color = Color.black ;
                PartsCount.text = ""+o.PartsCount;
            }
            PartsSq.text = "" + System.Math.Round(o.PartsSq / 1000 * 0.001f, 3) + " " + _sqUnits;

        }
        else
        {
            // For other units, each value is first multiplied by Constants.SqFeet for areas or
            // Constants.Feet for lengths, then scaled as in the millimetre branch.
            SheetSq.text = "" + System.Math.Round(o.SheetSq * Constants.SqFeet /1000.0f*0.001f, 3) + " " + _sqUnits;
            SheetsSqs.text = "" + System.Math.Round(o.Sheets_Sq * Constants.SqFeet /1000.0f*0.001f, 3)  + " " + _sqUnits;
            SnipsCount.text = ""+o.UsedSnipsCount;
            SnipsSq.text = ""+System.Math.Round(o.UsedSnipsSq * Constants.SqFeet /1000.0f*0.001f, 3) + " " + _sqUnits;
            LEdging1.text = "" + System.Math.Round(o.L_Edging1  * Constants.Feet / 1000.0f, 3)  + " " + _Units;
            LEdging2.text = "" + System.Math.Round(o.L_Edging2  * Constants.Feet / 1000.0f, 3) + " " + _Units;
            LPAZ.text = "" + System.Math.Round(o.L_Slots  * Constants.Feet/ 1000.0f, 3) + " " + _Units;
            if (o.PartsPlased < o.PartsCount)
            {
                PartsCount.text = ""+o.PartsPlased+"("+o.PartsCount+")";
                PartsCount.color = Color.red ;
            }
            else
            {
                LCut.text = "" + System.Math.Round(o.L_Cuts  * Constants.Feet / 1000.0f, 3) + " " + _Units;
                PartsCount.color = Color.black ;
                PartsCount.text = ""+o.PartsCount;
                SqNewSnips.text = "" + System.Math.Round(o.NSnips_Sq * Constants.SqFeet /1000.0f*0.001f, 3) + " " + _sqUnits;
                SqWaste.text = "" + System.Math.Round(o.Waste_Sq * Constants.SqFeet  /1000.0f *0.001f, 3) + " " + _sqUnits;
            }
            PartsSq.text = "" + System.Math.Round(o.PartsSq * Constants.SqFeet /1000.0f*0.001f, 3) + " " + _sqUnits;
        }
    }
    /// <summary>
    /// Rebuilds the whole result list from GP.order, then the table. It is public so it can be
    /// called from outside, and CheckOrder also calls it.
    /// </summary>
    public void DrawResult_()
    {
        GameObject.Find("ResultsScrollbar").GetComponent<Scrollbar>().value = 1;
        Debug.Log("DrawResults Start");
        int childs = Container.transform.childCount;
        // Child 1 is destroyed every time because DestroyImmediate removes it at once and the
        // later children shift down. Example: 4 children need 3 passes. A delayed Destroy would
        // hit the same child each time, and the old objects would remain for the name lookups.
        for (int i = 1; i < childs; i++)
        {
            DestroyImmediate(Container.transform.GetChild(1).gameObject);
        }
        if (GP.order.PartsPlased<GP.order.PartsCount)
        {
            GameObject SnipsSheetsText = Instantiate(_SheetsSnipsRow);
            SnipsSheetsText.transform.SetParent(Container.transform, false);
            SnipsSheetsText.GetComponentInChildren<Text>().text = GP.Lng[148]+"!";
            SnipsSheetsText.GetComponentInChildren<Text>().color = Color.red;
        }
        // Offcut rows come before the sheets, and only when offcuts are cut first and some were
        // used.
        if (GP.order.parameters.SnipsCutFirst && GP.order.UsedSnipsCount > 0)
        {
            DrawSnips();
        }
        if (GP.order.SheetCount > 0)
        {
            Debug.Log("Draw Sheets");
            GameObject ListsText = Instantiate(_SheetsSnipsRow);
            ListsText.transform.SetParent(Container.transform, false);
            ListsText.GetComponentInChildren<Text>().text = _Lists;

            int listCount = GP.order.SheetCount;
            GameObject[] ListFons = new GameObject[listCount];
            // Sheets are numbered from 1 to match list values. The array keeps each sheet's
            // background, which is the parent for its placements.
            for (int i = 0; i < listCount; i++)
            {
                ListFons[i] = AddList(i + 1);
            }
            for (int io = 0; io < GP.order.NSnips.Count; io++)
            {
                // Offcuts and parts are drawn on a sheet when list > 0, as sheets are numbered
                // from 1; a placement with list 0 is on no sheet.
                if (GP.order.NSnips[io].onList && GP.order.NSnips[io].list > 0)
                    SnipToList(io, ListFons[GP.order.NSnips[io].list - 1]);
            }
            for (int io = 0; io < GP.order.Parts.Count; io++)
            {
                for (int co = 0; co < GP.order.Parts[io].Amount; co++)
                {
                    if (GP.order.Parts[io].Coords[co].onList && GP.order.Parts[io].Coords[co].list > 0)
                        PartToList(io, co, ListFons[GP.order.Parts[io].Coords[co].list - 1]);
                }
            }
        }
        DrawTable();
    }

    /// <summary>
    /// Adds copy co of part id to a panel. The panel's size comes from the sheet or from the offcut
    /// that list decodes to. The part's position is worked out from the start corner, and its
    /// labels are chosen by size against 120 mm thresholds.
    /// </summary>
    private void PartToList(int id, int co, GameObject List)
    {
        int ButtonLength = 120;
        int ButtonWidth = 120;
        GameObject _part = Instantiate(PartPrefab);
        _part.name = "part_" + id + "_" + co;
        _part.transform.SetParent(List.transform, false);
        GameObject PartLengthText = GameObject.Find("lengthText");
        PartLengthText.name = "lengthPartText_" + id + "_" + co;
        GameObject PartWidthText = GameObject.Find("widthText");
        PartWidthText.name = "widthPartText_" + id + "_" + co;

        GameObject HNtext = GameObject.Find("HNText");
        HNtext.name = "HNPartText_" + id + "_" + co;
        GameObject VNtext = GameObject.Find("VNText");
        VNtext.name = "VNPartText_" + id + "_" + co;

        int X = GP.order.Parts[id].Coords[co].X;
        int Y = GP.order.Parts[id].Coords[co].Y;
        int length = 0, width = 0;
        string L_length_str="", L_width_str="";
        // A turned placement swaps both the millimetre sizes and the display strings, so the
        // labels follow the drawn orientation.
        if (GP.order.Parts[id].Coords[co].isTurn)
        {
            length = GP.order.Parts[id].Width_mm;
            width = GP.order.Parts[id].Length_mm;
            L_length_str = GP.order.Parts[id]._width;
            L_width_str = GP.order.Parts[id]._length;
        }
        else
        {
            length = GP.order.Parts[id].Length_mm;
            width = GP.order.Parts[id].Width_mm;
            L_length_str = GP.order.Parts[id]._length;
            L_width_str = GP.order.Parts[id]._width;
        }
        int ListLength = 0, ListWidth = 0;
        // ListLength and ListWidth are the extent of the panel the part sits on, either the sheet
        // or the offcut decoded from list. Start points 2 to 4 mirror the coordinates against
        // these extents.
        if (GP.order.Parts[id].Coords[co].list >= 0)
        {
            ListLength = GP.order.parameters.ListLength_mm; ListWidth = GP.order.parameters.ListWidth_mm;
        }
        else
        {
            ListLength = GP.order.Snips[GP.order.Parts[id].Coords[co].list * -1 - 2].Length_mm; ListWidth = GP.order.Snips[GP.order.Parts[id].Coords[co].list * -1 - 2].Width_mm;
        }
        // The y axis points down from the panel's top edge. Example: on a 2500x1800 sheet with ScK
        // 0.2, a 600x400 part at X 100, Y 50 gets min (20,-90) and max (140,-10) for LEFT_UP. For
        // RIGHT_DOWN it gets min (360,-350) and max (480,-270). Any other StartPoint leaves the
        // prefab's offsets as they are.
        switch (GP.order.parameters.StartPoint)
        {
            case Constants.LEFT_UP:
                _part.GetComponent<RectTransform>().offsetMax = new Vector2((length) * ScK + X * ScK, -Y * ScK);
                _part.GetComponent<RectTransform>().offsetMin = new Vector2(X * ScK, -width * ScK - Y * ScK);
            break;
            case Constants.LEFT_DOWN:
                _part.GetComponent<RectTransform>().offsetMax = new Vector2(((length) + X) * ScK, (-ListWidth + Y + width) * ScK);
                _part.GetComponent<RectTransform>().offsetMin = new Vector2(X * ScK, -ListWidth * ScK + Y * ScK);
            break;
            case Constants.RIGHT_UP:
                _part.GetComponent<RectTransform>().offsetMax = new Vector2((ListLength - X) * ScK, -Y * ScK);
                _part.GetComponent<RectTransform>().offsetMin = new Vector2((ListLength - X - length) * ScK, (-width - Y) * ScK);
            break;
            case Constants.RIGHT_DOWN:
                _part.GetComponent<RectTransform>().offsetMax = new Vector2((ListLength - X) * ScK, (-ListWidth + Y + width) * ScK);
                _part.GetComponent<RectTransform>().offsetMin = new Vector2((ListLength - X - length) * ScK, (-ListWidth + Y) * ScK);
            break;
        }
        PartLengthText.GetComponent<Text>().text = L_length_str;
        // The width label's left edge moves to span the part's drawn width; its y offset is kept.
        PartWidthText.GetComponent<RectTransform>().offsetMin = new Vector2(-width * ScK, PartWidthText.GetComponent<RectTransform>().offsetMin.y);
        PartWidthText.GetComponent<Text>().text = L_width_str;
        // Both sides at least 120 keeps the default fonts. A short side shrinks its label. If only
        // the length is short, the number moves to the vertical label. When both are short, all
        // fonts shrink and the number loses its space.
        if (length >= ButtonLength && width >= ButtonWidth)
        {
            PartLengthText.GetComponent<Text>().text = "" + L_length_str;
            PartWidthText.GetComponent<Text>().text = "" + L_width_str;
            HNtext.GetComponent<Text>().text = "N " + GP.order.Parts[id].Npart;
            VNtext.GetComponent<Text>().text = "";
        }
        else if (length >= ButtonLength && width < ButtonWidth)
        {
            PartLengthText.GetComponent<Text>().fontSize = 12;
            PartWidthText.GetComponent<Text>().fontSize = 8;
            HNtext.GetComponent<Text>().fontSize = 9;
            VNtext.GetComponent<Text>().fontSize = 9;

            PartLengthText.GetComponent<Text>().text = "" + L_length_str;
            PartWidthText.GetComponent<Text>().text = "" + L_width_str;
            HNtext.GetComponent<Text>().text = "N " + GP.order.Parts[id].Npart;
            VNtext.GetComponent<Text>().text = "";
        }
        else if (length < ButtonLength && width >= ButtonWidth)
        {
            PartLengthText.GetComponent<Text>().fontSize = 8;
            PartWidthText.GetComponent<Text>().fontSize = 12;
            HNtext.GetComponent<Text>().fontSize = 9;
            VNtext.GetComponent<Text>().fontSize = 9;

            PartLengthText.GetComponent<Text>().text = "" + L_length_str;
            PartWidthText.GetComponent<Text>().text = "" + L_width_str;
            HNtext.GetComponent<Text>().text = "";
            VNtext.GetComponent<Text>().text = "N " + GP.order.Parts[id].Npart;
        }
        else if (length < ButtonLength && width < ButtonWidth)
        {
            PartLengthText.GetComponent<Text>().fontSize = 8;
            PartWidthText.GetComponent<Text>().fontSize = 8;
            HNtext.GetComponent<Text>().fontSize = 8;
            VNtext.GetComponent<Text>().fontSize = 10;

            PartLengthText.GetComponent<Text>().text = "" + L_length_str;
            PartWidthText.GetComponent<Text>().text = "" + L_width_str;
            HNtext.GetComponent<Text>().text = "N" + GP.order.Parts[id].Npart;
            VNtext.GetComponent<Text>().text = "";
        }
        // The part's own color is applied only when coloring is on; otherwise the prefab's color
        // stays.
        if (GP.order.parameters.ColorON)
            _part.GetComponent<Image>().color = GP.order.Parts[id].color;
    }

    /// <summary>
    /// Takes the smaller of the two fits of the sheet into the scroll area, minus 100 pixels each
    /// way. Example: an 1100x800 area and a 2500x1800 sheet give 0.4 and about 0.389. The
    /// difference of 0.011 is over 0.001, so 0.389 is used.
    /// </summary>
    private float GetScK()
    {
        float ScK1 = 1, ScK2 = 1;
        Rect r=ResultScroll.GetComponent<RectTransform>().rect;
        ScK1 = (r.width-100) / GP.order.parameters.ListLength_mm;
        float h = ResultScroll.GetComponent<RectTransform>().rect.height;
        ScK2 = (h - 100) / GP.order.parameters.ListWidth_mm;
        float _sck;
        if (ScK1 - ScK2 <= 0.001f)
        {
            _sck = ScK1;
        }
        else
            _sck = ScK2;
        return _sck;
    }

    /// <summary>
    /// Adds a panel for sheet number list and returns its background object, not the panel, so
    /// placements are parented to the background.
    /// </summary>
    private GameObject AddList(int list)
    {
        GameObject _list= Instantiate(ListPrefab);
        _list.name = "list" + list;
        _list.transform.SetParent(Container.transform, false);
        GameObject ListMajorText= GameObject.Find("ListText");
        ListMajorText.name = "listtext" + list;
        ListMajorText.GetComponent<Text>().text = GP.order.parameters._ListLength + "X" + GP.order.parameters._ListWidth
            +" - "+list+" ("+GP.order.SheetCount+")";
        GameObject ListFon = GameObject.Find("_ListFon");
        ListFon.name = "listFon_" + list;
        _list.GetComponent<LayoutElement>().minWidth = GP.order.parameters.ListLength_mm * ScK;
        _list.GetComponent<LayoutElement>().minHeight = GP.order.parameters.ListWidth_mm * ScK;
        // The background is centred horizontally: it spans half its width each side of its anchor
        // and hangs the sheet width down from it.
        ListFon.GetComponent<RectTransform>().offsetMax = new Vector2((GP.order.parameters.ListLength_mm * ScK)/2, 0);
        ListFon.GetComponent<RectTransform>().offsetMin = new Vector2(-(GP.order.parameters.ListLength_mm * ScK)/2, -(GP.order.parameters.ListWidth_mm * ScK));
        return ListFon;
    }
    /// <summary>
    /// Adds new offcut io to a panel, placed like PartToList. It also rewrites the offcut's display
    /// strings from millimetres into the order's units on every draw.
    /// </summary>
    private void SnipToList(int io,GameObject list)
    {
        float cond_l =150, cond_w = 150;
        int length = GP.order.NSnips[io].Length_mm;
        int width = GP.order.NSnips[io].Width_mm;
        int X = GP.order.NSnips[io].X;
        int Y = GP.order.NSnips[io].Y;
        GameObject _snip = Instantiate(SnipPrefab);
        _snip.name = "snip" + io;
        _snip.transform.SetParent(list.transform, false);
        int ListLength = 0, ListWidth = 0,snipId=0;
        // As in PartToList, a negative list value picks offcut -list - 2 as the panel; anything
        // else uses the sheet size.
        if (GP.order.NSnips[io].list < 0)  
        { snipId = GP.order.NSnips[io].list * -1 -2;
            ListLength = GP.order.Snips[snipId].Length_mm; 
            ListWidth = GP.order.Snips[snipId].Width_mm; }
            else
            {
                ListLength = GP.order.parameters.ListLength_mm; ListWidth = GP.order.parameters.ListWidth_mm;
            }
        switch (GP.order.parameters.StartPoint)
        {
            case Constants.LEFT_UP:
                _snip.GetComponent<RectTransform>().offsetMax = new Vector2((length) * ScK + X * ScK, -Y * ScK);
                _snip.GetComponent<RectTransform>().offsetMin = new Vector2(X * ScK, -width * ScK - Y * ScK);
            break;
            case Constants.LEFT_DOWN:
                _snip.GetComponent<RectTransform>().offsetMax = new Vector2(((length) + X) * ScK, (-ListWidth + Y + width) * ScK);
                _snip.GetComponent<RectTransform>().offsetMin = new Vector2(X * ScK, -ListWidth * ScK + Y * ScK);
            break;
            case Constants.RIGHT_UP:
                _snip.GetComponent<RectTransform>().offsetMax = new Vector2((ListLength - X) * ScK, -Y * ScK);
                _snip.GetComponent<RectTransform>().offsetMin = new Vector2((ListLength - X - length) * ScK, (-width - Y) * ScK);
            break;
            case Constants.RIGHT_DOWN:
                _snip.GetComponent<RectTransform>().offsetMax = new Vector2((ListLength - X) * ScK, (-ListWidth + Y + width) * ScK);
                _snip.GetComponent<RectTransform>().offsetMin = new Vector2((ListLength - X - length) * ScK, (-ListWidth + Y) * ScK);
            break;
        }
        GameObject SnipFon = GameObject.Find("SnipPrefabFon");
        SnipFon.name = "snipFon" + io;
        GameObject SnipLengthText = GameObject.Find("SlengthText");
        SnipLengthText.name = "lengthsnipText" + io;
        GameObject SnipWidthText = GameObject.Find("SwidthText");
        SnipWidthText.name = "widthsnipText" + io;
        SnipWidthText.GetComponent<RectTransform>().offsetMin = new Vector2(-width * ScK, SnipWidthText.GetComponent<RectTransform>().offsetMin.y);
        GP.order.NSnips[io]._length = MyUtils.ConvertSize(GP.order.NSnips[io].Length_mm.ToString(), Constants.UNITS_MM, GP.order.parameters.Units);
        GP.order.NSnips[io]._width = MyUtils.ConvertSize(GP.order.NSnips[io].Width_mm.ToString(), Constants.UNITS_MM, GP.order.parameters.Units);
        // Size labels appear only when both sides exceed 150 mm; otherwise they are blanked.
        if (length > cond_l && width > cond_w)
        {
            SnipLengthText.GetComponent<Text>().text = GP.order.NSnips[io]._length;
            SnipWidthText.GetComponent<Text>().text = GP.order.NSnips[io]._width;
        }
        else {
            SnipLengthText.GetComponent<Text>().text = "";
            SnipWidthText.GetComponent<Text>().text = "";
        }
    }

    /// <summary>
    /// Stores the toggle state in the order's parameters and runs CheckOrder again. This either
    /// redraws with the new coloring or opens the start window if the order changed.
    /// </summary>
    public void ColorOnClick()
    {
        if (ColorToggle.isOn)
            GP.order.parameters.ColorON = true;
        else GP.order.parameters.ColorON = false;
        CheckOrder();
    }
    /// <summary>
    /// Takes down the start-results window this screen opened last, if one is still referenced.
    /// </summary>
    private void OnDestroy()
    {
        if (ResultStartWindow != null) DestroyImmediate(ResultStartWindow);

    }
    /// <summary>
    /// Switches to the export dialog through the WindowsManager found in Start.
    /// </summary>
    public void ShowPDFDialog()
    {
        WM.ChangeWindow(Constants.EXPORT_PDF_DIALOG);
    }
}
