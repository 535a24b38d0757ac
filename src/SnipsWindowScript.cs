/*
 * Drives an editable table of rows whose cells hold a length, a width, an amount and an offcut
 * toggle, backed by GP.order.Snips. Start either builds the rows from the order (DrawWindow) or
 * rebuilds them from the strings that SaveState left in WM (LoadState), chosen by WM.ReloadWindow.
 * Each cell is found by GameObject.Find on a name made of a tag prefix and a 1-based row number,
 * so AddRow and DeleteRow rename cells to keep the numbers contiguous, and the navigation and
 * highlight methods parse those names back into tag and row. RowCount and activeRowIndex are
 * shared by all of them. ReadSnips validates the texts and replaces the order's list only when
 * every row passes and something differs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SnipsWindowScript : MonoBehaviour
{
    [SerializeField] Text Title;
    [SerializeField] Text AddRowTitle;
    [SerializeField] Text DelRowTitle;
    [SerializeField] Text LengthTitle;
    [SerializeField] Text WidthTitle;
    [SerializeField] Text CountTitle;
    [SerializeField] Text OffCutTitle;
    [SerializeField] Image LengthImage;
    [SerializeField] Image WidthImage;
    [SerializeField] Image AmountImage;
    [SerializeField] Image OffCutImage;
    [SerializeField] GameObject RowPrefab;
    [SerializeField] GameObject EmptyImage;
    [SerializeField] GameObject RowContainer;
    [SerializeField] GameObject WarningWindow;
    /// <summary>
    /// Holds the warning window that ReadSnips creates each time validation fails.
    /// </summary>
    GameObject WW;
    GameObject Row;
    /// <summary>
    /// Placeholder object kept as the last child of RowContainer; AddRow destroys and recreates it
    /// so it stays after the newest row.
    /// </summary>
    GameObject EndImage;
    GlobalParameters GP;
    WindowsManager WM;
    /// <summary>
    /// Number of rows on screen and the highest number used in cell names, so rows are 1..RowCount.
    /// DrawWindow and LoadState increment it once per row without resetting it, so they expect it
    /// to start at 0.
    /// </summary>
    public int RowCount;
    public GameObject ActiveRow;
    /// <summary>
    /// A value of -1 means no row is selected; DeleteRow does nothing while it is -1.
    /// </summary>
    public int activeRowIndex = -1;
    GameObject Keyb;
    int partscount;
    float partssquare;
    /// <summary>
    /// These four flags are cleared at the start of each ReadSnips call and each adds one line to
    /// the warning message.
    /// </summary>
    bool EmptyExist;
    bool ErrorExist;
    bool BigSizeExist;
    bool NullSizeExist;
    /// <summary>
    /// Copied from the order parameters in Start and passed to CheckString and ConvertSize as the
    /// unit of the typed sizes.
    /// </summary>
    int Units;

    /// <summary>
    /// Set to true by AddRow and DeleteRow.
    /// </summary>
    bool Edited = true;

    // Start is called before the first frame update
    void Start()
    {
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        gameObject.name = "SnipsWindow";

        Units = GP.order.parameters.Units;

        // The keyboard is instantiated per window and destroyed in OnDestroy, so its lifetime
        // matches this window.
        Keyb = Instantiate(WM.Active_KeybPrefab);

        // When ReloadWindow is set, the texts captured by SaveState are restored instead of the
        // order's values; LoadState clears the flag afterwards.
        if (WM.ReloadWindow)
        {
            LoadState();
        }
        else
        {
            DrawWindow();
        }
        
        // Runs after the rows are built and sets only the header and button captions.
        Localization();
    }

    private void Localization()
    {
        Title.text = GP.Lng[34];
        AddRowTitle.text = GP.Lng[112];
        DelRowTitle.text = GP.Lng[113];
        LengthTitle.text = GP.Lng[40];
        WidthTitle.text = GP.Lng[41];
        CountTitle.text = GP.Lng[43];
        OffCutTitle.text = GP.Lng[107];
    }
    /// <summary>
    /// Restores the previous active row and its number cell to their normal colors, then highlights
    /// row index. It relies on activeRowIndex still matching the name of ActiveRow. Example: row 1
    /// active, index 3: RowSnips1 returns to wColor, NRowS1 to white with black text, RowSnips3 and
    /// NRowS3 take hColor with white text.
    /// </summary>
    public void HighLightRow(int index)
    {
        
        if(ActiveRow != null)
        {
            ActiveRow.GetComponent<Image>().color = WM.wColor;
            GameObject NRow = GameObject.Find("NRowS" + activeRowIndex);
            // GetComponentInParent also searches ancestors, so this reaches the Image behind the
            // number text.
            NRow.GetComponentInParent<Image>().color = Color.white;
            NRow.GetComponent<Text>().color = Color.black;
        }
        ActiveRow = GameObject.Find("RowSnips" + index.ToString());
        ActiveRow.GetComponent<Image>().color = WM.hColor;
        GameObject NewRow = GameObject.Find("NRowS" + index);
        NewRow.GetComponentInParent<Image>().color = WM.hColor;
        NewRow.GetComponent<Text>().color = Color.white;
        activeRowIndex = index;
        // Keeps the column header highlight in step with the selected cell.
        HighLightColumn();
    }

    /// <summary>
    /// Turns off the first highlighted header found, checked in the order Length, Width, Amount,
    /// OffCut; only one header is expected to be lit at a time.
    /// </summary>
    private void LightColumnOFF()
    {
        if (LengthImage.color == WM.hColor)
        {
            LengthImage.color = Color.white;
            LengthImage.GetComponentInChildren<Text>().color = Color.black;
        }
        else if (WidthImage.color == WM.hColor)
        {
            WidthImage.color = Color.white;
            WidthImage.GetComponentInChildren<Text>().color = Color.black;
        }
        else if (AmountImage.color == WM.hColor)
        {
            AmountImage.color = Color.white;
            AmountImage.GetComponentInChildren<Text>().color = Color.black;
        }
        else if (OffCutImage.color == WM.hColor)
        {
            OffCutImage.color = Color.white;
            OffCutImage.GetComponentInChildren<Text>().color = Color.black;
        }
    }

    /// <summary>
    /// Takes the selected object in priority order edit text, input field, checkbox, then lights
    /// the header matching the tag part of its name.
    /// </summary>
    public void HighLightColumn()
    {
        LightColumnOFF();
        int index = -1;
        GameObject CurrEditText = null;
        if (WM.SelectedEditText != null)
        {
            CurrEditText = WM.SelectedEditText;
        }
        else if (WM.SelectedInputField != null)
        {
            CurrEditText = WM.SelectedInputField;
        }
        else if (WM.SelectedCheckBox != null)
        {
            CurrEditText = WM.SelectedCheckBox;
        }

        // Finds the position of the first digit; setting i to the length ends the loop. Example:
        // "WRowS12" gives index 5, so the tag is "WRowS". A name with no digit ends with index -1.
        for (int i = 0; i < CurrEditText.name.Length; i++)
        {
            if (CurrEditText.name[i] >= '0' && CurrEditText.name[i] <= '9')
            {
                index = i;
                i = CurrEditText.name.Length;
            }
            else
            {
                index = -1;
            }
        }
        // index must be above 0 so at least one character precedes the number; otherwise all
        // headers stay off.
        if (index > 0)
        {
            string _TextTag = CurrEditText.name.Substring(0, index);
            switch (_TextTag)
            {
                case "LRowS":
                    LengthImage.color = WM.hColor;
                    LengthImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
                case "WRowS":
                    WidthImage.color = WM.hColor;
                    WidthImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
                case "ARowS":
                    AmountImage.color = WM.hColor;
                    AmountImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
                case "OCRowS":
                    OffCutImage.color = WM.hColor;
                    OffCutImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
            }
        }
    }

    /// <summary>
    /// The keyboard is shown only when the order allows editing and the global KeyboardON flag is
    /// set; the close button follows EditOn.
    /// </summary>
    private void DrawWindow()
    {
        GameObject.Find("ButtonShowClose").GetComponent<Button>().interactable = GP.order.parameters.EditOn;
        // Показываем клавиатуру, если в памяти установлено состояние "Override" и параметры списка "Редактируемые"
        if (GP.order.parameters.EditOn)
        {
            if (GP.KeyboardON)
            {
                Keyb.GetComponent<KeyboardScript>().ShowKeyb();
            }
            else
            {
                Keyb.GetComponent<KeyboardScript>().CloseKeyb();
            }
        }
        else
        {
            Keyb.GetComponent<KeyboardScript>().CloseKeyb();
        }
        
        // The child count is read once because each DestroyImmediate of child 0 removes it at once
        // and shifts the next child into position 0; it also ensures no old cell with a
        // placeholder name survives for Find below.
        int rowCount = RowContainer.transform.childCount;
        for (int i = 0; i < rowCount; i++)
        {
            DestroyImmediate(RowContainer.gameObject.transform.GetChild(0).gameObject);
        }
        // Rows are numbered from 1 to match cell names, so Snips[i-1] is the list entry for row i.
        for (int i = 1; i <= GP.order.Snips.Count; i++)
        {
            Row = Instantiate(RowPrefab);
            Row.transform.SetParent(RowContainer.transform, false);
            Row.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            Row.name = "RowSnips" + i;
            // A fresh prefab carries cells with placeholder names; each is renamed right after
            // being found, so the next Find can only hit the newest row's cell.
            GameObject NCell = GameObject.Find("_NCellTextS");
            NCell.name = "NRowS" + i;
            NCell.GetComponentInChildren<Text>().text = string.Empty + i;
            GameObject LengthCell = GameObject.Find("_LengthCellTextS");
            LengthCell.name = "LRowS" + i;
            LengthCell.GetComponent<Text>().text = string.Empty + GP.order.Snips[i-1]._length;
            GameObject WidthCell = GameObject.Find("_WidthCellTextS");
            WidthCell.name = "WRowS" + i;
            WidthCell.GetComponent<Text>().text = string.Empty + GP.order.Snips[i-1]._width;
            GameObject AmountCell = GameObject.Find("_AmountCellTextS");
            AmountCell.name = "ARowS" + i;
            AmountCell.GetComponent<Text>().text = string.Empty + GP.order.Snips[i-1].Amount;
            // An amount of 0 is drawn in red.
            if (GP.order.Snips[i-1].Amount == 0)
            {
                AmountCell.GetComponent<Text>().color = Color.red;
            }
            GameObject OffCutCell = GameObject.Find("_OffcutCell");
            OffCutCell.name = "OCRowS" + i;
            OffCutCell.GetComponent<Toggle>().isOn = GP.order.Snips[i - 1].offcut;
            // Counted per row; RowCount is not reset here.
            RowCount++;
        }
        // The placeholder is added after all rows so it sits at the end of the container.
        EndImage = Instantiate(EmptyImage);
        EndImage.transform.SetParent(RowContainer.transform, false);
        EndImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        EndImage.name = "EmptyImage";
    }

    /// <summary>
    /// Appends a blank row numbered RowCount+1 with amount "1" and offcut off, and adds a default
    /// Snip to the order list. The placeholder is removed first and recreated after the row so it
    /// stays last.
    /// </summary>
    public void AddRow()
    {
        RowCount++;

        if(GameObject.Find("EmptyImage")!= null)
        {
            DestroyImmediate(GameObject.Find("EmptyImage").gameObject);
        }

        Row = Instantiate(RowPrefab);
        Row.transform.SetParent(RowContainer.transform, false);
        Row.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        Row.name = "RowSnips" + RowCount;
        GameObject NCell = GameObject.Find("_NCellTextS");
        NCell.name = "NRowS" + RowCount;
        NCell.GetComponentInChildren<Text>().text = string.Empty + RowCount;
        GameObject LengthCell = GameObject.Find("_LengthCellTextS");
        LengthCell.name = "LRowS" + RowCount;
        LengthCell.GetComponent<Text>().text = string.Empty;
        GameObject WidthCell = GameObject.Find("_WidthCellTextS");
        WidthCell.name = "WRowS" + RowCount;
        WidthCell.GetComponent<Text>().text = string.Empty;
        GameObject AmountCell = GameObject.Find("_AmountCellTextS");
        AmountCell.name = "ARowS" + RowCount;
        AmountCell.GetComponent<Text>().text = "1";
        GameObject OffCutCell = GameObject.Find("_OffcutCell");
        OffCutCell.name = "OCRowS" + RowCount;
        OffCutCell.GetComponent<Toggle>().isOn = false;

        EndImage = Instantiate(EmptyImage);
        EndImage.transform.SetParent(RowContainer.transform, false);
        EndImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        EndImage.name = "EmptyImage";
        // The order list grows here as well, alongside RowCount, until ReadSnips replaces the
        // list.
        GP.order.Snips.Add(new Snip());
        Edited = true;
    }

    /// <summary>
    /// Destroys the active row and renumbers every later row down by one so names stay contiguous.
    /// Example: RowCount 5, row 2 deleted: rows 3, 4, 5 become 2, 3, 4 with their number texts
    /// updated, and RowCount becomes 4.
    /// </summary>
    public void DeleteRow()
    {
        LightColumnOFF();
        if (activeRowIndex != -1)
        {
            // Removed immediately so its names are gone before the next row is renamed to the same
            // number.
            DestroyImmediate(ActiveRow.gameObject);
            int NextRow;

            // Renaming runs upward from the row after the deleted one, so each new name is already
            // free when it is assigned.
            for (int i = activeRowIndex+1; i <= RowCount; i++)
            {
                GameObject ReplacedRow = GameObject.Find("RowSnips" + i);
                GameObject NReplacedRow = GameObject.Find("NRowS" + i);
                GameObject LReplacedRow = GameObject.Find("LRowS" + i);
                GameObject WReplacedRow = GameObject.Find("WRowS" + i);
                GameObject AReplacedRow = GameObject.Find("ARowS" + i);
                GameObject OCReplacedRow = GameObject.Find("OCRowS" + i);

                NextRow = i - 1;

                ReplacedRow.name = "RowSnips" + NextRow;
                NReplacedRow.name = "NRowS" + NextRow;
                // Only the number cell changes its text; length, width and amount keep their
                // content.
                NReplacedRow.GetComponent<Text>().text = string.Empty + NextRow;
                LReplacedRow.name = "LRowS" + NextRow;
                WReplacedRow.name = "WRowS" + NextRow;
                AReplacedRow.name = "ARowS" + NextRow;
                OCReplacedRow.name = "OCRowS" + NextRow;
            }
            RowCount--;
            // Selection is cleared, so a further delete needs a new row to be highlighted.
            activeRowIndex = -1;
            Edited = true;
        }
    }

    /// <summary>
    /// Moves focus along Length, Width, Amount, then the next row's Length; the offcut toggle is
    /// not part of this chain. Leaving the Amount cell of the last row appends a row first.
    /// </summary>
    public void NextEditText()
    {
        GameObject CurrEditText = WM.GetSelected();

        if (CurrEditText != null)
        {
            int index = -1;
            for (int i = 0; i < CurrEditText.name.Length; i++)
            {
                if (CurrEditText.name[i] >= '0' && CurrEditText.name[i] <= '9')
                {
                    index = i;
                    i = CurrEditText.name.Length;
                }
                else
                {
                    index = -1;
                }
            }
            if (index > 0)
            {
                string _TextTag = CurrEditText.name.Substring(0, index);
                string _indexString = CurrEditText.name.Substring(index);
                switch (_TextTag)
                {
                    case "LRowS":
                        GameObject.Find("WRowS" + _indexString).GetComponent<EditTextSelect>().OnClick();
                        break;
                    case "WRowS":
                        GameObject.Find("ARowS" + _indexString).GetComponent<EditTextSelect>().OnClick();
                        break;
                    case "ARowS":
                        // Example: RowCount 3 and ARowS3 selected: AddRow creates row 4, then
                        // LRowS4 is clicked.
                        if (RowCount == int.Parse(_indexString))
                        {
                            AddRow();
                        }
                        EventSystem.current.SetSelectedGameObject(null);
                        GameObject.Find("LRowS" + (int.Parse(_indexString) + 1)).GetComponent<EditTextSelect>().OnClick();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Works only for the selected edit text. Left and right walk Length, Width, Amount within a
    /// row and wrap to the previous or next row; up and down keep the column. Nothing happens past
    /// row 1 or past RowCount.
    /// </summary>
    public void ArrowClick(int arrow)
    {
        if (WM.SelectedEditText != null)
        {
            int index = -1;
            for (int i = 0; i < WM.SelectedEditText.name.Length; i++)
            {
                if (WM.SelectedEditText.name[i] >= '0' && WM.SelectedEditText.name[i] <= '9')
                {
                    index = i;
                    i = WM.SelectedEditText.name.Length;
                }
                else
                {
                    index = -1;
                }
            }
            if (index > 0)
            {
                string _TextTag = WM.SelectedEditText.name.Substring(0, index);
                int _rowIndex = int.Parse(WM.SelectedEditText.name.Substring(index));
                switch (arrow)
                {
                    // Left from a Length cell goes to the Amount cell of the row above; on row 1
                    // it does nothing.
                    case Constants.LEFT_ARROW:
                        switch (_TextTag)
                        {
                            case "LRowS":
                                if ((_rowIndex - 1) > 0)
                                {
                                    GameObject.Find("ARowS" + (_rowIndex - 1)).GetComponent<EditTextSelect>().OnClick();
                                }
                                break;
                            case "WRowS":
                                GameObject.Find("LRowS" + _rowIndex).GetComponent<EditTextSelect>().OnClick();
                                break;
                            case "ARowS":
                                GameObject.Find("WRowS" + _rowIndex).GetComponent<EditTextSelect>().OnClick();
                                break;
                        }
                        break;
                    case Constants.RIGHT_ARROW:
                        switch (_TextTag)
                        {
                            case "LRowS":
                                GameObject.Find("WRowS" + _rowIndex).GetComponent<EditTextSelect>().OnClick();
                                break;
                            case "WRowS":
                                GameObject.Find("ARowS" + _rowIndex).GetComponent<EditTextSelect>().OnClick();
                                break;
                            case "ARowS":
                                if ((_rowIndex + 1) <= RowCount)
                                {
                                    GameObject.Find("LRowS" + (_rowIndex + 1)).GetComponent<EditTextSelect>().OnClick();
                                }
                                break;
                        }
                        break;
                    // Example: WRowS2 selected, UP clicks WRowS1; on row 1 the condition fails and
                    // focus stays.
                    case Constants.UP_ARROW:
                        if ((_rowIndex - 1) > 0)
                        {
                            GameObject.Find(_TextTag + (_rowIndex - 1)).GetComponent<EditTextSelect>().OnClick();
                        }
                        break;
                    case Constants.DOWN_ARROW:
                        if ((_rowIndex + 1) <= RowCount)
                        {
                            GameObject.Find(_TextTag + (_rowIndex + 1)).GetComponent<EditTextSelect>().OnClick();
                        }
                        break;
                }
            }
        }
        
    }
    /// <summary>
    /// Flattens the table into WM.Snips_State_Strings with four strings per row: length, width and
    /// amount texts, then "1" or "0" for the offcut toggle. Example: 2 rows give 8 strings, row 2
    /// at indices 4 to 7. LoadState reads this layout back.
    /// </summary>
    public void SaveState()
    {
        WM.Snips_State_Strings = new string[RowCount * 4];
        int j = 0;
        for (int i = 1; i <= RowCount; i++)
        {
            WM.Snips_State_Strings[j] = GameObject.Find("LRowS" + i).GetComponent<Text>().text;
            WM.Snips_State_Strings[j + 1] = GameObject.Find("WRowS" + i).GetComponent<Text>().text;
            WM.Snips_State_Strings[j + 2] = GameObject.Find("ARowS" + i).GetComponent<Text>().text;
            if (GameObject.Find("OCRowS" + i).GetComponent<Toggle>().isOn)
            {
                WM.Snips_State_Strings[j + 3] = "1";
            }
            else
            {
                WM.Snips_State_Strings[j + 3] = "0";
            }
            j = j + 4;
        }
    }

    /// <summary>
    /// Rebuilds the rows from the strings SaveState stored, using the same naming and placeholder
    /// steps as DrawWindow, then clears the saved state.
    /// </summary>
    private void LoadState()
    {
        GameObject.Find("ButtonShowClose").GetComponent<Button>().interactable = GP.order.parameters.EditOn;
        // Показываем клавиатуру, если в памяти установлено состояние "Override" и параметры списка "Редактируемые"
        if (GP.order.parameters.EditOn)
        {
            if (GP.KeyboardON)
            {
                Keyb.GetComponent<KeyboardScript>().ShowKeyb();
            }
            else
            {
                Keyb.GetComponent<KeyboardScript>().CloseKeyb();
            }
        }
        else
        {
            Keyb.GetComponent<KeyboardScript>().CloseKeyb();
        }
        int rowCount = RowContainer.transform.childCount;
        // Four strings per row, so the saved array length divided by 4 gives the row count.
        int savedRows = WM.Snips_State_Strings.Length / 4;
        int j = 0;
        for (int i = 0; i < rowCount; i++)
        {
            DestroyImmediate(RowContainer.gameObject.transform.GetChild(0).gameObject);
        }
        for (int i = 1; i <= savedRows; i++)
        {
            Row = Instantiate(RowPrefab);
            Row.transform.SetParent(RowContainer.transform, false);
            Row.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            Row.name = "RowSnips" + i;
            GameObject NCell = GameObject.Find("_NCellTextS");
            NCell.name = "NRowS" + i;
            NCell.GetComponentInChildren<Text>().text = string.Empty + i;
            GameObject LengthCell = GameObject.Find("_LengthCellTextS");
            LengthCell.name = "LRowS" + i;
            LengthCell.GetComponent<Text>().text = WM.Snips_State_Strings[j];
            GameObject WidthCell = GameObject.Find("_WidthCellTextS");
            WidthCell.name = "WRowS" + i;
            WidthCell.GetComponent<Text>().text = WM.Snips_State_Strings[j+1];
            GameObject AmountCell = GameObject.Find("_AmountCellTextS");
            AmountCell.name = "ARowS" + i;
            AmountCell.GetComponent<Text>().text = WM.Snips_State_Strings[j+2];
            // The red quantity marker is taken from the order's list, which can be shorter than
            // the saved rows; a row past its end gets none.
            if (i <= GP.order.Snips.Count && GP.order.Snips[i-1].Amount == 0)
            {
                AmountCell.GetComponent<Text>().color = Color.red;
            }
            GameObject OffCutCell = GameObject.Find("_OffcutCell");
            OffCutCell.name = "OCRowS" + i;
            // Only the exact string "1" turns the toggle on; any other value leaves it off.
            if (WM.Snips_State_Strings[j+3].Equals("1"))
            {
                OffCutCell.GetComponent<Toggle>().isOn = true;
            }
            else
            {
                OffCutCell.GetComponent<Toggle>().isOn = false;
            }
            RowCount++;
            j = j + 4;
        }
        EndImage = Instantiate(EmptyImage);
        EndImage.transform.SetParent(RowContainer.transform, false);
        EndImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        EndImage.name = "EmptyImage";

        // Clearing both makes the next open of the window draw from the order again.
        WM.ReloadWindow = false;
        WM.Snips_State_Strings = null;
    }

    /// <summary>
    /// Checks every row, colors failing cells red and builds a new Snip for each row whose three
    /// checks all return SIZE_OK. If no problem flag is set, the order list is replaced only when
    /// CheckEdited reports a difference; otherwise a warning lists each problem kind once and the
    /// order is left as it was. Returns true exactly when no flag was set.
    /// </summary>
    public bool ReadSnips()
    {
        Debug.Log("READ SNIPS START");
        int MaxSize = Constants.MAX_LENGTH_LIMIT;
        EmptyExist = false;
        NullSizeExist = false;
        ErrorExist = false;
        BigSizeExist = false;
        bool Readed = true;
        List<Snip> newSnips = new List<Snip>();
        Snip snip;
        Text Length;
        Text Width;
        Text Amount;

        for (int i = 1; i <= RowCount; i++)
        {
            Length = GameObject.Find("LRowS" + i).GetComponent<Text>();
            Width = GameObject.Find("WRowS" + i).GetComponent<Text>();
            Amount = GameObject.Find("ARowS" + i).GetComponent<Text>();

            // A "." or "_" left right before the inch mark is removed.
            if (Length.text.EndsWith("\"") && Length.text.IndexOf(".") == Length.text.Length - 2)
            {
                Length.text = Length.text.Remove(Length.text.IndexOf("."), 1);
            }
            if (Length.text.EndsWith("\"") && Length.text.IndexOf("_") == Length.text.Length - 2)
            {
                Length.text = Length.text.Remove(Length.text.IndexOf("_"), 1);
            }
            if (Width.text.EndsWith("\"") && Width.text.IndexOf(".") == Width.text.Length - 2)
            {
                Width.text = Width.text.Remove(Width.text.IndexOf("."), 1);
            }
            if (Width.text.EndsWith("\"") && Width.text.IndexOf("_") == Width.text.Length - 2)
            {
                Width.text = Width.text.Remove(Width.text.IndexOf("_"), 1);
            }
            // An empty amount is written back as "0" so it is shown and checked as a zero.
            if (Amount.text.Equals(string.Empty) || Amount.text.Equals("0"))
            {
                Amount.text = "0";
                Amount.color = Color.red;
            }
            else
            {
                Amount.color = Color.black;
            }
            int _lengthFlag, _widthFlag, _amountFlag;
            // The cell texts are passed to MyUtils.CheckString with Units and MaxSize, and the
            // returned flag is compared with the SIZE constants below.
            _lengthFlag = MyUtils.CheckString(Length.text, Units, MaxSize);
            _widthFlag = MyUtils.CheckString(Width.text, Units, MaxSize);
            // The amount goes through the same check with the fixed arguments 1 and 25000 in place
            // of units and limit.
            _amountFlag = MyUtils.CheckString(Amount.text, 1, 25000);

            // An empty length or width is flagged by its own test, apart from the CheckString
            // result.
            if (Length.text.Equals(string.Empty) || Width.text.Equals(string.Empty))
            {
                EmptyExist = true;
            }
            // Any failing check turns all three text cells of the row red so the whole row stands
            // out.
            if((_lengthFlag == Constants.SIZE_BIG) || (_widthFlag == Constants.SIZE_BIG))
            {
                Debug.Log("BIG SIZE IN ROW " + i);
                BigSizeExist = true;
                Length.color = Color.red;
                Width.color = Color.red;
                Amount.color = Color.red;
            }
            if((_lengthFlag == Constants.SIZE_ERROR) || (_widthFlag == Constants.SIZE_ERROR) || (_amountFlag == Constants.SIZE_ERROR))
            {
                Debug.Log("ERROR SIZE IN ROW " + i);
                ErrorExist = true;
                Length.color = Color.red;
                Width.color = Color.red;
                Amount.color = Color.red;
            }
            if((_lengthFlag == Constants.SIZE_NULL) || (_widthFlag == Constants.SIZE_NULL))
            {
                Debug.Log("NULL SIZE IN ROW " + i);
                NullSizeExist = true;
                Length.color = Color.red;
                Width.color = Color.red;
                Amount.color = Color.red;
            }
            
            // Rows with any flag other than SIZE_OK produce no Snip.
            if((_lengthFlag == Constants.SIZE_OK) && (_widthFlag == Constants.SIZE_OK) &&(_amountFlag == Constants.SIZE_OK))
            {
                bool offcut = GameObject.Find("OCRowS" + i).GetComponent<Toggle>().isOn;
                // Sizes are converted from Units to millimetres as text and parsed to int; Sq is
                // their product. Example: 1000 by 500 mm gives Sq 500000.
                int L = int.Parse(MyUtils.ConvertSize(Length.text, Units, Constants.UNITS_MM));
                int W = int.Parse(MyUtils.ConvertSize(Width.text, Units, Constants.UNITS_MM));
                snip = new Snip();
                // The typed text is kept next to the millimetre values; CheckEdited compares these
                // texts, not the converted numbers.
                snip._length = Length.text;
                snip._width = Width.text;
                snip.Amount = int.Parse(Amount.text);
                snip.Length_mm = L;
                snip.Width_mm = W;
                snip.Sq = snip.Length_mm * snip.Width_mm;
                snip.nCutted = 0;
                snip.offcut = offcut;
                        
                newSnips.Add(snip);
            }
        }

        // Message lines follow a fixed order: empty, big, null, then error, the last without a
        // trailing newline.
        string Message = string.Empty;
        if (EmptyExist)
        {
            Message += GP.Lng[114] + "\n";
        }
        if (BigSizeExist)
        {
            Message += GP.Lng[117] + "\n";
        }
        if (NullSizeExist)
        {
            Message += GP.Lng[118] + "\n";
        }
        if (ErrorExist)
        {
            Message += GP.Lng[116];
        }
        // Zero sizes block saving too, so such a row is not dropped unseen.
        if(!EmptyExist && !BigSizeExist && !ErrorExist && !NullSizeExist)
        {
            Readed = true;
            // ChangeSnips is stored on the order and the list is replaced only when it is true.
            GP.order.ChangeSnips = CheckEdited(newSnips);
            if(GP.order.ChangeSnips)
            {
                GP.order.Snips = newSnips;
            }
        }
        else
        {
            // A new warning window is created on every failing call.
            WW = Instantiate(WarningWindow);
            WW.GetComponent<WarningScript>().SetMessage(GP.Lng[13], Message);
            Readed = false;
        }
        if (Readed)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reports a change when the counts differ, or at the first row whose length text, width text,
    /// amount or offcut differs from the order list. Millimetre sizes and Sq are not compared.
    /// </summary>
    private bool CheckEdited(List<Snip> snips)
    {
        bool change = false;
        List<Snip> orderSnips = GP.order.Snips;

        if(orderSnips.Count != snips.Count)
        {
            change = true;
        }
        else
        {
            // Example: equal counts with row 2 amount 3 in the order and 4 in the new list: change
            // becomes true and the loop stops.
            for(int i = 0; i < snips.Count; i++)
            {
                if(!orderSnips[i]._length.Equals(snips[i]._length) || !orderSnips[i]._width.Equals(snips[i]._width) || orderSnips[i].Amount != snips[i].Amount || orderSnips[i].offcut != snips[i].offcut)
                {
                    change = true;
                    i = snips.Count;
                }
            }
        }
        return change;
    }

    /// <summary>
    /// Destroys the keyboard instantiated in Start so it does not outlive the window.
    /// </summary>
    private void OnDestroy()
    {
        DestroyImmediate(Keyb);
    }

}
