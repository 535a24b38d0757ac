/*
 * Shows the current order's parts as an editable table, one row per part, and turns that table
 * back into the order's part list. Rows are built either from GP.order.Parts or from strings that
 * WM kept from an earlier session. Each row's cells are renamed from template names to a column
 * prefix plus the 1-based row number, such as "LRow3". Every later lookup, keyboard move and
 * validation pass finds cells by those names through GameObject.Find, so the numbers must stay
 * contiguous from 1 to RowCount. ReadParts checks all rows and either shows a warning or commits a
 * new part list, while PartsTableDraw keeps the piece count and total area labels current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Unity component on the parts window; it keeps the row count, the highlighted row and the
/// keyboard instance, and shares the order and window state through the GlobalParameters and
/// WindowsManager found on "GI".
/// </summary>
public class PartsWindowScript : MonoBehaviour
{
    [SerializeField]
    Text LL, LW, Title, ListSizeTitle, AddRowTitle, DelRowTitle, PartsCountTitle, OnSheetTitle, SqTitle, SqUnitsTitle,
         PartsCount, OnSheet, SqParts, LengthTitle, WidthTitle, CountTitle, NameTitle, PPTitle;
    /// <summary>
    /// EmptyImage is a spacer that is always recreated as the container's last child after the
    /// rows, so added rows sit above it.
    /// </summary>
    [SerializeField]
    GameObject RowPrefab,EmptyImage,RowContainer;
    [SerializeField]
    Image LengthImage, WidthImage, AmountImage, TurnImage,NameImage,PPImage;

    GameObject WarningWindow, WW, Row, EndImage;
    [SerializeField]
    Button AddRowButton, DelRowButton;

    GlobalParameters GP;
    WindowsManager WM;

    /// <summary>
    /// Number of table rows, and also the highest row number used in cell names; every loop over
    /// the table runs from 1 to this value.
    /// </summary>
    public int RowCount;
    public GameObject ActiveRow;
    /// <summary>
    /// -1 means no row is highlighted; DeleteRow acts only when this is set, and resets it after
    /// removing the row.
    /// </summary>
    public int activeRowIndex=-1;

    [SerializeField]
    GameObject KeybPrefab;
    /// <summary>
    /// Keyboard instance created in KeybInstantiate and destroyed together with this window in
    /// OnDestroy.
    /// </summary>
    GameObject Keyb;

    /// <summary>
    /// Totals recomputed from scratch on each PartsTableDraw call and shown in the PartsCount and
    /// SqParts labels.
    /// </summary>
    int partscount;
    float partssquare;

    /// <summary>
    /// The first four flags are cleared and then set by ReadParts to choose the warning lines.
    /// turnALL holds the state last applied by TurnALLONOFF.
    /// </summary>
    bool EmptyExist, BigSizeExist, ErrorExist, NullSizeExist, turnALL;
    /// <summary>
    /// Unit system read once in Start from the order parameters; it is used to parse and convert
    /// the length and width cells.
    /// </summary>
    int Units;
    /// <summary>
    /// GP and WM are looked up first because Localization, the keyboard and the drawing all read
    /// them. WM.ReloadWindow decides whether the rows come from saved cell strings (LoadState) or
    /// from the order's part list (DrawWindow).
    /// </summary>
    void Start()
    {
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        gameObject.name = "PartsWindow";

        Localization();
        Units = GP.order.parameters.Units;

        KeybInstantiate();
        if (WM.ReloadWindow)
            LoadState();
        else
            DrawWindow();
    }

    /// <summary>
    /// Fills the static labels with strings from the GP.Lng table by fixed index. The area unit
    /// label depends on whether the order uses millimetres.
    /// </summary>
    void Localization()
    {
        Title.text = GP.Lng[33];
        ListSizeTitle.text = GP.Lng[66];
        AddRowTitle.text = GP.Lng[112];
        DelRowTitle.text = GP.Lng[113];
        PartsCountTitle.text = GP.Lng[79];
        SqTitle.text = GP.Lng[80];
        if (GP.order.parameters.Units==Constants.UNITS_MM)
            SqUnitsTitle.text = GP.Lng[81];
        else
            SqUnitsTitle.text = GP.Lng[82];
        LengthTitle.text = GP.Lng[40];
        WidthTitle.text = GP.Lng[41];
        CountTitle.text = GP.Lng[43];
        NameTitle.text = GP.Lng[44];
        PPTitle.text = GP.Lng[105];
    }

    /// <summary>
    /// Creates the keyboard from WM's active prefab and keeps the instance in Keyb so OnDestroy can
    /// remove it.
    /// </summary>
    public void KeybInstantiate()
    {
        Keyb = Instantiate(WM.Active_KeybPrefab);
    }


    /// <summary>
    /// Moves the row highlight. The previous row gets WM.wColor again and its number cell turns
    /// back to white with black text. The new row and its number cell get WM.hColor with white
    /// text, and then the column header matching the selected cell is lit. After DeleteRow destroys
    /// ActiveRow, Unity's overloaded null comparison makes the restore step skip that row.
    /// </summary>
    public void HighLightRow(int index)
    {
        if (ActiveRow != null)
        {
            ActiveRow.GetComponent<Image>().color = WM.wColor;
            // The number cell is found through the stored index, so activeRowIndex must still
            // match the name of the previously highlighted row.
            GameObject NumText = GameObject.Find("NRow" + activeRowIndex);
            NumText.GetComponentInParent<Image>().color = Color.white;
            NumText.GetComponent<Text>().color = Color.black;
        }
        ActiveRow = GameObject.Find("Row" + index);
        ActiveRow.GetComponent<Image>().color = WM.hColor;
        GameObject NumTextNew = GameObject.Find("NRow" + index);
        NumTextNew.GetComponentInParent<Image>().color = WM.hColor;
        NumTextNew.GetComponent<Text>().color = Color.white;
        activeRowIndex = index;
        HighLightColumn();
    }

    /// <summary>
    /// Clears the header highlight. It stops at the first highlighted header it finds, which is
    /// enough because HighLightColumn lights at most one. The turn header has no text recolouring
    /// because its text is never set to white.
    /// </summary>
    void LightsColumnOFF()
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
        else if (NameImage.color == WM.hColor)
        {
            NameImage.color = Color.white;
            NameImage.GetComponentInChildren<Text>().color = Color.black;
        }
        else if (TurnImage.color == WM.hColor)
            TurnImage.color = Color.white;
        else if (PPImage.color == WM.hColor)
        {
            PPImage.color = Color.white;
            PPImage.GetComponentInChildren<Text>().color = Color.black;
        }
    }
    
    /// <summary>
    /// Picks the selected object from WM in the order edit text, input field, checkbox. It then
    /// splits that object's name at its first digit to get the column prefix and lights the
    /// matching header. For example, "PNameRow12" gives i = 8 and the prefix "PNameRow", so the
    /// name header is lit.
    /// </summary>
    public void HighLightColumn()
    {
        LightsColumnOFF();
        int i = -1;
        GameObject WMselected=null;
        if (WM.SelectedEditText != null)
        {
            WMselected = WM.SelectedEditText;
        }else if (WM.SelectedInputField != null)
        {
            WMselected = WM.SelectedInputField;
        }else if (WM.SelectedCheckBox != null)
        {
            WMselected = WM.SelectedCheckBox;
        }
        // Finds the index of the first digit. Setting c to the length ends the loop at that digit,
        // and the else branch only runs before any digit is found. A name without digits leaves i
        // at -1.
        for (int c = 0; c < WMselected.name.Length; c++)
        {
            if (WMselected.name[c] >= '0' && WMselected.name[c] <= '9')
            {
                i = c; c = WMselected.name.Length;
            }
            else
                i = -1;
        }
        // i must be above zero, so a name that starts with a digit or has no digit lights nothing.
        if (i > 0)
            switch (WMselected.name.Substring(0, i))
            {
                case "LRow":
                    LengthImage.color = WM.hColor;
                    LengthImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
                case "WRow":
                    WidthImage.color = WM.hColor;
                    WidthImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
                case "ARow":
                    AmountImage.color = WM.hColor;
                    AmountImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
                case "PNameRow":
                    NameImage.color = WM.hColor;
                    NameImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
                case "TCRow":
                    TurnImage.color = WM.hColor;
                    break;
                case "PPRow":
                    PPImage.color = WM.hColor;
                    PPImage.GetComponentInChildren<Text>().color = Color.white;
                    break;
            }
    }

    /// <summary>
    /// Rebuilds the table from GP.order.Parts. Row i shows Parts[i - 1], so row numbers are 1-based
    /// while list indices are 0-based. Each new row's cells still carry the prefab's template names
    /// and are renamed at once. That way the next GameObject.Find of the same template name reaches
    /// the next row's cell and not a finished one.
    /// </summary>
    void DrawWindow()
    {
        LL.text = GP.order.parameters._ListLength;
        LW.text = GP.order.parameters._ListWidth;
        GameObject.Find("ButtonShowClose").GetComponent<Button>().interactable = true;
        int numberOfChildren = RowContainer.transform.childCount;
        for (int i = 0; i < numberOfChildren; i++)
        {
            // Always child 0, because DestroyImmediate removes it at once and the remaining
            // children shift down.
            DestroyImmediate(RowContainer.transform.GetChild(0).gameObject);
        }
        for (int i = 1; i <= GP.order.Parts.Count; i++)
        {
            Row = Instantiate(RowPrefab);
            Row.transform.SetParent(RowContainer.transform, false);
            Row.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            Row.name = "Row" + i;
            GameObject T1 = GameObject.Find("_NCellText");
            T1.name = "NRow" + i;
            T1.GetComponentInChildren<Text>().text = string.Empty + i;
            GameObject T2 = GameObject.Find("_LengthCellText");
            T2.name = "LRow" + i;
            
            T2.GetComponent<Text>().text = string.Empty + GP.order.Parts[i - 1]._length;
            GameObject T3 = GameObject.Find("_WidthCellText");
            T3.name = "WRow" + i;
            T3.GetComponent<Text>().text = string.Empty+GP.order.Parts[i - 1]._width;
            GameObject T4 = GameObject.Find("_AmountCellText");
            T4.name = "ARow" + i;
            T4.GetComponent<Text>().text = string.Empty + GP.order.Parts[i - 1].Amount;
            // A count of zero is shown in red so the row stands out before validation.
            if (GP.order.Parts[i - 1].Amount==0)
            {
                T4.GetComponent<Text>().color = Color.red;
            }
            GameObject T5 = GameObject.Find("_TurnCheck");
            T5.name = "TCRow" + i;
            T5.GetComponent<Toggle>().isOn = GP.order.Parts[i - 1].Turn;

            GameObject T6 = GameObject.Find("_NameCell");
            T6.name = "PNameRow" + i;
            T6.GetComponent<InputField>().text = string.Empty + GP.order.Parts[i - 1].Name;
            GameObject T7 = GameObject.Find("_PP");
            T7.name = "PPRow" + i;
            T7.GetComponent<Toggle>().isOn = GP.order.Parts[i - 1].PP;
            // RowCount counts up from its current value, one step per created row.
            RowCount++;
        }
        // The spacer is added after all rows so it stays the last child of the container.
        EndImage = Instantiate(EmptyImage);
        EndImage.transform.SetParent(RowContainer.transform, false);
        EndImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        EndImage.name = "EmptyImage";
        PartsTableDraw();
    }

    void OnDestroy()
    {
        DestroyImmediate(Keyb);        
    }

   /// <summary>
   /// Moves input to the next numeric cell in the order length, width, count, next row's length. On
   /// the last row's count cell a new row is added first. For example, with RowCount 5, "ARow5"
   /// calls AddRow and then clicks "LRow6". Cells in other columns do nothing here.
   /// </summary>
   public void NextEditText()
    {
        GameObject Selected = WM.GetSelected();
        if (Selected != null)
        {
            int i = -1;
            for (int c = 0; c < Selected.name.Length; c++)
            {
                if (Selected.name[c] >= '0' && Selected.name[c] <= '9')
                {
                    i = c; c = Selected.name.Length;
                }
                else
                    i = -1;
            }
            if (i > 0)
            {
                string Column = Selected.name.Substring(0, i);
                // The row number is kept as text for the width and count lookups, and is parsed
                // only where the next row is needed.
                string RowNumber = Selected.name.Substring(i);
                switch (Column)
                {
                    case "LRow":
                        GameObject.Find("WRow" + RowNumber).GetComponent<EditTextSelect>().OnClick();
                        break;
                    case "WRow":
                        GameObject.Find("ARow" + RowNumber).GetComponent<EditTextSelect>().OnClick();
                        break;
                    case "ARow":
                        if (RowCount == int.Parse(RowNumber))
                            AddRow();
                        // The EventSystem selection is cleared before the next row's length cell
                        // is clicked.
                        EventSystem.current.SetSelectedGameObject(null);
                        GameObject.Find("LRow" + (int.Parse(RowNumber) + 1)).GetComponent<EditTextSelect>().OnClick();
                        break;
                }
            }
        }
            
    }

    /// <summary>
    /// Arrow keys move between the length, width and count edit cells. Left from a length cell goes
    /// to the previous row's count, and right from a count cell goes to the next row's length. Up
    /// and down keep the column. At the table edges nothing happens: "LRow1" with Left, or "WRow5"
    /// with Down when RowCount is 5, selects nothing new.
    /// </summary>
    public void ArrowClick(int arrow)
    {
        if (WM.SelectedEditText != null)
        {
            int i = -1;
            for (int c = 0; c < WM.SelectedEditText.name.Length; c++)
            {
                if (WM.SelectedEditText.name[c] >= '0' && WM.SelectedEditText.name[c] <= '9')
                {
                    i = c; c = WM.SelectedEditText.name.Length;
                }
                else
                    i = -1;
            }

            if (i > 0)
            {
                string Column = WM.SelectedEditText.name.Substring(0, i);
                int RowNumber = int.Parse(WM.SelectedEditText.name.Substring(i));
                switch (arrow)
                {
                    case Constants.LEFT_ARROW://Left
                        switch (Column)
                        {
                            case "LRow":
                                if ((RowNumber - 1) > 0)
                                    GameObject.Find("ARow" + (RowNumber-1)).GetComponent<EditTextSelect>().OnClick();
                                break;
                            case "WRow":
                                GameObject.Find("LRow" + RowNumber).GetComponent<EditTextSelect>().OnClick();
                                break;
                            case "ARow":
                                GameObject.Find("WRow" + RowNumber).GetComponent<EditTextSelect>().OnClick();
                                break;
                        }
                        break;
                    case Constants.RIGHT_ARROW://Right
                        switch (Column)
                        {
                            case "LRow":
                                GameObject.Find("WRow" + RowNumber).GetComponent<EditTextSelect>().OnClick();
                                break;
                            case "WRow":
                                GameObject.Find("ARow" + RowNumber).GetComponent<EditTextSelect>().OnClick();
                                break;
                            case "ARow":
                                if ((RowNumber+1) <= RowCount)
                                    GameObject.Find("LRow" + (RowNumber+1)).GetComponent<EditTextSelect>().OnClick();
                                break;
                        }
                        break;
                    case Constants.UP_ARROW://UP
                        if ((RowNumber-1)>0)
                            GameObject.Find(Column + (RowNumber-1)).GetComponent<EditTextSelect>().OnClick();
                        break;
                    case Constants.DOWN_ARROW://Down
                        if ((RowNumber + 1) <= RowCount)
                            GameObject.Find(Column + (RowNumber+1)).GetComponent<EditTextSelect>().OnClick();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Flips the selected checkbox, which is either a turn or a PP toggle.
    /// </summary>
    public void SpaceClick()
    {
        if (WM.SelectedCheckBox!=null)
            WM.SelectedCheckBox.GetComponent<Toggle>().isOn = !WM.SelectedCheckBox.GetComponent<Toggle>().isOn;
    }

    /// <summary>
    /// Sets every row's turn toggle to one shared state that flips on each call; the first call
    /// turns them all on. Each row's own current value is ignored, so toggles changed by hand are
    /// overwritten.
    /// </summary>
    public void TurnALLONOFF()
    {
        turnALL = !turnALL;
        for (int i = 1; i <= RowCount; i++)
        {
            GameObject.Find("TCRow" + i).GetComponent<Toggle>().isOn = turnALL;
        }
    }

    /// <summary>
    /// Appends a blank row and a matching empty Part to GP.order.Parts. This keeps row i paired
    /// with Parts[i - 1], which DrawWindow, LoadState and ReadParts read by that index.
    /// </summary>
    public void AddRow()
    {
        // Totals and colours are refreshed over the existing rows before the blank row exists.
        PartsTableDraw();
        // Increased first so the new row's cells take the new highest number.
        RowCount++;

        // The spacer is removed so the new row goes below the existing ones, and it is recreated
        // after the row so it stays last.
        DestroyImmediate(GameObject.Find("EmptyImage").gameObject);

        Row = Instantiate(RowPrefab);
        Row.transform.SetParent(RowContainer.transform,false);
        Row.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

        Row.name = "Row" + RowCount;
        GameObject T1 = GameObject.Find("_NCellText");
        T1.name="NRow" + RowCount;
        T1.GetComponentInChildren<Text>().text = string.Empty + RowCount;
        GameObject T2 = GameObject.Find("_LengthCellText");
        T2.name="LRow" + RowCount;
        T2.GetComponent<Text>().text = string.Empty;
        GameObject T3 = GameObject.Find("_WidthCellText");
        T3.name="WRow" + RowCount;
        T3.GetComponent<Text>().text = string.Empty;
        GameObject T4 = GameObject.Find("_AmountCellText");
        T4.name="ARow" + RowCount;
        T4.GetComponent<Text>().text = string.Empty;
        GameObject T5 = GameObject.Find("_TurnCheck");
        T5.name = "TCRow" + RowCount;
        T5.GetComponent<Toggle>().isOn = false;
        GameObject T6 = GameObject.Find("_NameCell");
        T6.name = "PNameRow" + RowCount;
        T6.GetComponent<InputField>().text = string.Empty;
        GameObject T7 = GameObject.Find("_PP");
        T7.name = "PPRow" + RowCount;
        T7.GetComponent<Toggle>().isOn = false;

        EndImage = Instantiate(EmptyImage);
        EndImage.transform.SetParent(RowContainer.transform, false);
        EndImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        EndImage.name = "EmptyImage";
        GP.order.Parts.Add(new Part());        
    }

    /// <summary>
    /// Removes the highlighted row and renames every later row's cells down by one so the names
    /// stay 1..RowCount. For example, deleting row 3 of 5 turns rows 4 and 5 into 3 and 4 and
    /// leaves RowCount at 4. GP.order.Parts is not changed here; ReadParts builds the new list from
    /// the rows.
    /// </summary>
    public void DeleteRow()
    {
        LightsColumnOFF();
        if (activeRowIndex!=-1)
        {
            // Immediate destruction means the old "Row3"-style names are gone before the next rows
            // take them, so later lookups find only one object per name.
            DestroyImmediate(ActiveRow.gameObject);
            for (int i = activeRowIndex + 1; i <= RowCount; i++)
            {
                GameObject R = GameObject.Find("Row" + i);
                GameObject N = GameObject.Find("NRow" + i);
                GameObject L= GameObject.Find("LRow" + i);
                GameObject W= GameObject.Find("WRow" + i);
                GameObject A = GameObject.Find("ARow" + i);
                GameObject T = GameObject.Find("TCRow" + i);
                GameObject Nm = GameObject.Find("PNameRow" + i);
                GameObject PP = GameObject.Find("PPRow" + i);

                int j = i - 1;
                R.name = "Row" + j;
                N.name = "NRow" + j;
                // Only the number cell shows its row number, so it is the only cell whose text
                // changes.
                N.GetComponent<Text>().text = string.Empty + j;
                L.name = "LRow" + j;
                W.name = "WRow" + j;
                A.name = "ARow" + j;
                T.name = "TCRow" + j;
                Nm.name = "PNameRow" + j;
                PP.name = "PPRow" + j;
            }
            RowCount--;
            // Cleared so the next HighLightRow does not try to restore the deleted row.
            activeRowIndex = -1;
        }
        // Totals are refreshed even when no row was highlighted.
        PartsTableDraw();
    }

    /// <summary>
    /// Rebuilds the table from WM.Parts_State_Strings, which holds six strings per row: length,
    /// width, count, turn ("1" or "0"), name and PP ("1" or "0"). When done, the reload flag and
    /// the strings are cleared, so the saved state is used once and the next open draws from the
    /// order.
    /// </summary>
    public void LoadState()
    {
        LL.text = GP.order.parameters._ListLength;
        LW.text = GP.order.parameters._ListWidth;
        int numberOfChildren = RowContainer.transform.childCount;
        for (int i = 0; i < numberOfChildren; i++)
        {
            DestroyImmediate(RowContainer.transform.GetChild(0).gameObject);
        }
        // For example, 18 saved strings give 3 rows; NTS steps by 6 to the start of each row's
        // group.
        int SavedRows = WM.Parts_State_Strings.Length/6;
        int NTS = 0;
        for (int i=1;i<=SavedRows;i++)
        {
            Row = Instantiate(RowPrefab);
            Row.transform.SetParent(RowContainer.transform, false);
            Row.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            Row.name = "Row" + i;
            GameObject T1 = GameObject.Find("_NCellText");
            T1.name = "NRow" + i;
            T1.GetComponentInChildren<Text>().text = string.Empty + i;
            GameObject T2 = GameObject.Find("_LengthCellText");
            T2.name = "LRow"+i;
            T2.GetComponent<Text>().text = WM.Parts_State_Strings[NTS];
            GameObject T3 = GameObject.Find("_WidthCellText");
            T3.name = "WRow" + i;
            T3.GetComponent<Text>().text = WM.Parts_State_Strings[NTS+1];
            GameObject T4 = GameObject.Find("_AmountCellText");
            T4.name = "ARow" + i;
            T4.GetComponent<Text>().text = WM.Parts_State_Strings[NTS + 2];
            // The red marking here reads the order's stored count at the same index, not the
            // restored count text.
            if (GP.order.Parts[i - 1].Amount == 0)
            {
                T4.GetComponent<Text>().color = Color.red;
            }
            GameObject T5 = GameObject.Find("_TurnCheck");
            T5.name = "TCRow" + i;
            if (WM.Parts_State_Strings[NTS+3].Equals("1"))
                T5.GetComponent<Toggle>().isOn = true;
            else
                T5.GetComponent<Toggle>().isOn = false;
            GameObject T6 = GameObject.Find("_NameCell");
            T6.name = "PNameRow" + i;
            T6.GetComponent<InputField>().text= WM.Parts_State_Strings[NTS+4];
            GameObject T7 = GameObject.Find("_PP");
            T7.name = "PPRow" + i;
            if (WM.Parts_State_Strings[NTS + 5].Equals("1"))
                T7.GetComponent<Toggle>().isOn = true;
            else
                T7.GetComponent<Toggle>().isOn = false;
            RowCount++;
            NTS += 6;
        }
        EndImage = Instantiate(EmptyImage);
        EndImage.transform.SetParent(RowContainer.transform, false);
        EndImage.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        EndImage.name = "EmptyImage";
        PartsTableDraw();
        WM.ReloadWindow = false;
        WM.Parts_State_Strings = null;
    }

    /// <summary>
    /// Writes the current cells into WM.Parts_State_Strings in the six-per-row layout that
    /// LoadState reads back. Toggles are stored as "1" or "0". This method does not set
    /// WM.ReloadWindow.
    /// </summary>
    public void SaveState()
    {
        WM.Parts_State_Strings = new string[RowCount * 6];
        int NTS = 0;
        for (int i=1;i<=RowCount;i++)
        {
            WM.Parts_State_Strings[NTS] = GameObject.Find("LRow" + i).GetComponent<Text>().text;
            WM.Parts_State_Strings[NTS+1] = GameObject.Find("WRow" + i).GetComponent<Text>().text;
            WM.Parts_State_Strings[NTS+2] = GameObject.Find("ARow" + i).GetComponent<Text>().text;
            if (GameObject.Find("TCRow" + i).GetComponent<Toggle>().isOn)
                WM.Parts_State_Strings[NTS+3] = "1";
            else
                WM.Parts_State_Strings[NTS + 3] = "0";
            WM.Parts_State_Strings[NTS + 4] = GameObject.Find("PNameRow" + i).GetComponent<InputField>().text;
            if (GameObject.Find("PPRow" + i).GetComponent<Toggle>().isOn)
                WM.Parts_State_Strings[NTS + 5] = "1";
            else
                WM.Parts_State_Strings[NTS + 5] = "0";
            NTS += 6;
        }
    }

    /// <summary>
    /// Checks every row, collects the rows that pass into a new Part list and returns whether all
    /// data was acceptable. Any empty, oversized, invalid or zero-size entry shows one warning
    /// listing the problem kinds and returns false, and the order stays unchanged. If everything
    /// passes, the order is replaced only when CheckEdited finds a difference.
    /// </summary>
    public bool ReadParts()
    {
        NullSizeExist = false;
        EmptyExist = false;
        BigSizeExist = false;
        ErrorExist = false;
        int MaxList;
        bool DataOK = true;

        List<Part> NewParts = new List<Part>();
      
        int LL = GP.order.parameters.ListLength_mm;
        int LW = GP.order.parameters.ListWidth_mm;
        int Padding = GP.order.parameters.Padding;

        // The longer usable sheet side is the limit for any single size. For example, a 2800 x
        // 2070 sheet with padding 10 gives MaxList 2780.
        if (LL > LW)
            MaxList = LL - 2 * Padding;
        else
            MaxList = LW - 2 * Padding;

        for (int i = 1; i <= RowCount; i++)
        {
            Text L = GameObject.Find("LRow" + i).GetComponent<Text>();
            Text W = GameObject.Find("WRow" + i).GetComponent<Text>();
            Text A = GameObject.Find("ARow" + i).GetComponent<Text>();
         

            // A separator left right before the inch mark (e.g. "12.\"" becomes "12\"") is removed
            // in place in the cell before parsing, so the cell text itself changes; the same rule
            // applies to "_" and to the width cell.
            if (L.text.EndsWith("\"") && L.text.IndexOf(".")== L.text.Length - 2)
            {
                L.text = L.text.Remove(L.text.IndexOf("."), 1);
            }
            if (L.text.EndsWith("\"") && L.text.IndexOf("_") == L.text.Length - 2)
            {
                L.text = L.text.Remove(L.text.IndexOf("_"), 1);
            }
            if (W.text.EndsWith("\"") && W.text.IndexOf(".") == W.text.Length - 2)
            {
                W.text = W.text.Remove(W.text.IndexOf("."), 1);
            }
            if (W.text.EndsWith("\"") && W.text.IndexOf("_") == W.text.Length - 2)
            {
                W.text = W.text.Remove(W.text.IndexOf("_"), 1);
            }

            // An empty count becomes "0" and is marked red but raises no flag. The size check
            // below also lets a zero-size count through, so such a part is kept with no
            // coordinates.
            if (A.text.Equals(string.Empty) || A.text.Equals("0"))
            {
                A.text = "0";
                A.color = Color.red;
            }
            else
            {
                A.color = Color.black;
            }

            // Codes returned by CheckString are read as: 0 accepted, 1 over MaxList, 2 error, 3
            // null size, 4 empty. The count is checked as a whole number (units 1), so its limit
            // is 25000 regardless of units.
            int L_check = MyUtils.CheckString(L.text, Units, MaxList);
            int W_check = MyUtils.CheckString(W.text, Units, MaxList);
            int A_check = MyUtils.CheckString(A.text, 1, 25000);
            if (L_check == Constants.SIZE_EMPTY || W_check == Constants.SIZE_EMPTY)
            { EmptyExist = true; }
            if (L_check == Constants.SIZE_BIG || W_check == Constants.SIZE_BIG || A_check == Constants.SIZE_BIG)
            {
                Debug.Log("BIG SIZE IN ROW " + i);
                BigSizeExist = true;
                L.color = Color.red; W.color = Color.red; A.color = Color.red;
            }
            if (L_check == Constants.SIZE_ERROR || W_check == Constants.SIZE_ERROR || A_check == Constants.SIZE_ERROR)
            {
                Debug.Log("ERROR SIZE IN ROW " + i);
                ErrorExist = true;
                L.color = Color.red; W.color = Color.red; A.color = Color.red;
            }
            if (L_check == Constants.SIZE_NULL || W_check == Constants.SIZE_NULL)
            {
                Debug.Log("NULL SIZE IN ROW " + i);
                NullSizeExist = true;
                L.color = Color.red; W.color = Color.red; A.color = Color.red;
            }
            // Only rows whose length and width both pass, and whose count passes or is zero-size,
            // are turned into parts; other rows have already been flagged above.
            if (L_check == Constants.SIZE_OK && W_check == Constants.SIZE_OK && (A_check == Constants.SIZE_OK || A_check == Constants.SIZE_NULL))
            {
                // Both sizes are converted to whole millimetres to compare them with the sheet,
                // which is also in millimetres.
                int Part_Height_mm = int.Parse(MyUtils.ConvertSize(L.text, Units, Constants.UNITS_MM));
                int Part_Width_mm = int.Parse(MyUtils.ConvertSize(W.text, Units, Constants.UNITS_MM));

                bool T = GameObject.Find("TCRow" + i).GetComponent<Toggle>().isOn;
                // An unturned part must fit with its length along the sheet length. A turned part
                // may fit either way. For example, with usable 2780 x 2050, a 500 x 2100 part
                // fails unturned (2100 > 2050) but passes turned (500 <= 2050, 2100 <= 2780). A
                // part that fails is counted as oversized.
                if (((!T && Part_Height_mm <= LL - 2 * Padding && Part_Width_mm <= LW - 2 * Padding) ||
                     (T && Part_Height_mm <= LW - 2 * Padding && Part_Width_mm <= LL - 2 * Padding)) ||
                    (T && Part_Height_mm <= LL - 2 * Padding && Part_Width_mm <= LW - 2 * Padding))
                {
                    L.color = Color.black; W.color = Color.black; A.color = Color.black;
                    Part P = new Part();
                    // Npart keeps the 1-based row number the part came from.
                    P.Npart = i;
                    P._length = L.text;
                    P._width = W.text;
                    P.Amount = int.Parse(A.text);
                    P.Length_mm = int.Parse(MyUtils.ConvertSize(L.text, Units, Constants.UNITS_MM));
                    P.Width_mm = int.Parse(MyUtils.ConvertSize(W.text, Units, Constants.UNITS_MM));
                    P.Sq = (P.Length_mm * P.Width_mm);
                    P.Name= GameObject.Find("PNameRow" + i).GetComponent<InputField>().text;
                    P.Turn = T;
                    P.PP = GameObject.Find("PPRow" + i).GetComponent<Toggle>().isOn;
                    // The E values are kept only when the length and width text equal those of the
                    // old part at the same index; any size change drops them.
                    if (GP.order.Parts[i - 1] != null && P._length.Equals(GP.order.Parts[i - 1]._length) && P._width.Equals(GP.order.Parts[i - 1]._width))
                    {
                        P.ELength = GP.order.Parts[i - 1].ELength;
                        P.EWidth = GP.order.Parts[i - 1].EWidth;
                        P.ESlotsLength = GP.order.Parts[i - 1].ESlotsLength;
                        P.ESlotsWidth = GP.order.Parts[i - 1].ESlotsWidth;
                    }
                    P.Coords = new List<Coord>();
                    // One unplaced Coord per piece, so a count of 3 gives three entries and a
                    // count of 0 gives none.
                    for (int j = 1; j <= P.Amount; j++)
                    {
                        P.Coords.Add(new Coord(0, -1, -1, false, false, false, -1, -1, -1, -1));
                    }
                    P.color = MyUtils.GetPartNEWColor();
                    NewParts.Add(P);
                }
                else
                {
                    BigSizeExist = true;
                    L.color = Color.red; W.color = Color.red; A.color = Color.red;
                }
            }             
        }

        // Each problem kind adds one localized line, in a fixed order, however many rows have it.
        string ErrorMessage = string.Empty;
        if (EmptyExist)
        { ErrorMessage = ErrorMessage + GP.Lng[114]+"\n"; }
        if (BigSizeExist)
        { ErrorMessage = ErrorMessage + GP.Lng[115] + "\n"; }
        if (NullSizeExist)
        { ErrorMessage = ErrorMessage + GP.Lng[118] + "\n"; }
        if (ErrorExist)
        { ErrorMessage = ErrorMessage + GP.Lng[116]; }

        // Empty, oversized, error and zero-size rows block acceptance, so none is dropped unseen.
        if ((!EmptyExist && !BigSizeExist) && !ErrorExist && !NullSizeExist)
        {
            DataOK = true;
            // Placement results are reset only when the parts differ. Unchanged data keeps the
            // existing part objects with their coordinates and the cut state.
            GP.order.ChangeParts=CheckEdited(NewParts);
            if (GP.order.ChangeParts)
            {
                GP.order.PartsPlased = 0;
                GP.order.SheetCount = 0;
                GP.order.UsedSnipsCount = 0;
                GP.order.Parts = NewParts;
                // Each snip's cut and draw counters are zeroed because they refer to the replaced
                // part list.
                for (int i = 0; i < GP.order.Snips.Count; i++)
                {
                    GP.order.Snips[i].nCutted = 0;
                    GP.order.Snips[i].nDrawed = 0;
                }
                GP.order.NSnips.Clear();
                GP.order.PartsCount = MyUtils.GetPartsCount(GP.order);
            }

        }
        else
        {
            // The warning is a new instance of WM's active warning window, titled GP.Lng[13] and
            // carrying the collected lines.
            WarningWindow = WM.Active_WarningWindow;
            WW = Instantiate(WarningWindow);
            WW.GetComponent<WarningScript>().SetMessage(GP.Lng[13], ErrorMessage);
            DataOK = false;
        }

        if (DataOK)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Reports whether the new list differs from GP.order.Parts. A different length counts as a
    /// change. Otherwise parts are compared index by index on size text, count, turn, PP and name.
    /// Setting i to the count ends the loop at the first difference. Millimetre sizes, E values and
    /// colours are not compared.
    /// </summary>
    bool CheckEdited(List<Part> parts)
    {
        bool edited = false;
        List<Part> orderparts = GP.order.Parts;
        Debug.Log("Check Parts Edited GP.Parts.Count="+orderparts.Count+ "   parts.Count = "+parts.Count);
        if (orderparts.Count != parts.Count)
            edited = true;
        else
            for (int i = 0; i < parts.Count; i++)
            {
                if (!orderparts[i]._length .Equals(parts[i]._length)|| 
                    !orderparts[i]._width.Equals(parts[i]._width)||
                    orderparts[i].Amount!=parts[i].Amount||
                    orderparts[i].Turn!=parts[i].Turn ||
                    orderparts[i].PP != parts[i].PP ||
                    !orderparts[i].Name.Equals(parts[i].Name))
                {
                    edited = true; i=parts.Count;
                }
            }
        
        return edited;
    }

    /// <summary>
    /// Enables or disables the add and delete row buttons together.
    /// </summary>
    void ONOFF_UI(bool onoff)
    {
        AddRowButton.interactable = onoff;
        DelRowButton.interactable = onoff;
    }

    /// <summary>
    /// Recomputes the piece count and area labels from the cell text. Only rows whose length, width
    /// and count all pass are counted, so rows with a zero count add nothing. Cells that are too
    /// big or invalid turn red; other failing cells keep their colour.
    /// </summary>
    public void PartsTableDraw()
    {
        partscount = 0;
        partssquare = 0;
        int MaxList;

        int LL = GP.order.parameters.ListLength_mm;
        int LW = GP.order.parameters.ListWidth_mm;
        int Padding = GP.order.parameters.Padding;
        if (LL > LW)
            MaxList = LL - 2 * Padding;
        else
            MaxList = LW - 2 * Padding;    

        for (int i = 1; i <= RowCount; i++)
        {
            Text L = GameObject.Find("LRow" + i).GetComponent<Text>();
            Text W = GameObject.Find("WRow" + i).GetComponent<Text>();
            Text A = GameObject.Find("ARow" + i).GetComponent<Text>();
            int L_check = MyUtils.CheckString(L.text, Units, MaxList);
            int W_check = MyUtils.CheckString(W.text, Units, MaxList);
            int A_check = MyUtils.CheckString(A.text, 1, 25000);
            if (L_check==Constants.SIZE_BIG||L_check==Constants.SIZE_ERROR)
                L.color = Color.red;
            if (W_check == Constants.SIZE_BIG || W_check == Constants.SIZE_ERROR)
                W.color = Color.red;
            if (A_check == Constants.SIZE_BIG || A_check == Constants.SIZE_ERROR)
                A.color = Color.red;
            if (A_check==Constants.SIZE_OK&&L_check==Constants.SIZE_OK&&W_check==Constants.SIZE_OK)
            {
                L.color = Color.black;
                W.color = Color.black;
                A.color = Color.black;
                partscount = partscount + int.Parse(A.text);
                // In millimetres the area is in square metres: 600 x 400 with count 2 adds 0.6 *
                // 0.4 * 2 = 0.48.
                if (Units == Constants.UNITS_MM)
                    partssquare = partssquare + (float.Parse(L.text)) / 1000.0f * (float.Parse(W.text)) / 1000.0f * int.Parse(A.text);
                else
                {
                    // Other units are converted to decimal inches, the inch mark is removed, and
                    // the area is in square feet (divided by 144). For example, 24 x 12 with count
                    // 3 adds 24 * 12 * 3 / 144 = 6, rounded per row to three decimals.
                    string Length_in = MyUtils.ConvertSize(L.text, Units, Constants.UNITS_DECIMAL_INCHES);
                    string Width_in = MyUtils.ConvertSize(W.text, Units, Constants.UNITS_DECIMAL_INCHES);
                    if (Length_in.IndexOf("\"") != -1)
                        Length_in = Length_in.Remove(Length_in.IndexOf("\""), 1);
                    if (Width_in.IndexOf("\"") != -1)
                        Width_in = Width_in.Remove(Width_in.IndexOf("\""), 1);
                    partssquare = partssquare + (float)Math.Round(float.Parse(Length_in) * float.Parse(Width_in) * float.Parse(A.text) / 144.0f,3);
                }
            }                
        }
        PartsCount.text = string.Empty + partscount;
        // The total is rounded to three decimals for display.
        SqParts.text = string.Empty + Math.Round(partssquare, 3);
    }

    void FixedUpdate()
    {
       
    }
}
