/*
 * Runs the window where the current order's cutting parameters are edited: sheet length and width,
 * kerf, padding, two edging entries with notes, cutting direction, start corner and free-text
 * order details. On Start it gets the shared GlobalParameters and WindowsManager from the "GI"
 * object and writes the localized titles. It then fills the fields either from the order or from
 * the strings and toggles saved earlier in WindowsManager, so SaveState and LoadState must use the
 * same slot indexes. ReadParameters checks the sizes, reports problems in a warning window and,
 * only when every check passes, writes the values back into the order. A sheet selector child
 * window can cover this one, and while it is open it owns the keyboard and Next navigation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ParametersScript : MonoBehaviour
{

    /// <summary>
    /// Title labels filled once by Localization from the language table; they hold no order data
    /// and are never read back.
    /// </summary>
    [SerializeField] private Text Header, SheetTitle, BladeTitle, PadTitle, FirstCutTitle, LWTitle, WWTitle, OWTitle;
    [SerializeField] private Text EdgingTitle, T1Title, T2Title, mm1Title, mm2Title, MatTitle, ThickTitle, mm3Title;
    [SerializeField] private Text OrderTitle, DateTitle, RDateTitle, InfTitle, SPTitle, EdgeThickTitle;
    [SerializeField] private Text LLText, LWText, SheetsText;
    /// <summary>
    /// Sheet length, width, kerf and padding are read and written through these Text components
    /// directly, while every other field goes through the InputField that is its parent.
    /// </summary>
    [SerializeField]  private Text ListLength, ListWidth, Blade, Padding, T1, T1Note, T2, T2Note, Material, Thickness, Order, Date, ReadyDate, Info;
    /// <summary>
    /// The first three toggles choose the cutting direction and the last four the start corner.
    /// LoadOrder turns one on in each group, and ReadParameters checks them in declared order and
    /// takes the first that is on.
    /// </summary>
    [SerializeField]  private Toggle LengthWay, WidthWay, OptWay, LUP, LDN, RUP, RDN;
    [SerializeField]  private Button SheetsButton;
    [SerializeField]  private GameObject SelectSheetPrefab, WarningPrefab;
    /// <summary>
    /// Keyb is this window's keyboard instance. It is destroyed while the sheet selector is open
    /// and created again when the selector closes. SelectSheet is meaningful only while
    /// SheetsWindowIsShow is true.
    /// </summary>
    private GameObject Keyb, WarningWindow, SelectSheet;
    /// <summary>
    /// True while the sheet selector child is open. SaveState and LoadState carry it across a
    /// reload, and it decides which window gets Next presses and the keyboard.
    /// </summary>
    public bool SheetsWindowIsShow;
    private GlobalParameters GP;
    private WindowsManager WM;
    /// <summary>
    /// Cached in Start from GP.order. LoadOrder reads through this reference, while ReadParameters
    /// writes through GP.order.
    /// </summary>
    private Order order;
    /// <summary>
    /// ReadParameters sets these, one for each kind of failed size check, and each set flag adds
    /// one line to the warning text. They are reset at the start of every call.
    /// </summary>
    private bool EmptyExist, BigSizeExist, ErrorExist, NullSizeExist;

    /// <summary>
    /// Optional; Localization changes its sprite only when it is assigned.
    /// </summary>
    [SerializeField] private Image ProADButton;
    [SerializeField] private GameObject ItInPROPrefab, ItInPRO;
    

    void Start()
    {

       
        gameObject.name = "ParamsWindow";       
        // Both managers are components of the one "GI" object. If that object is not in the scene,
        // Find returns null and Start throws.
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        order = GP.order;       
        // Localization runs before the fields are filled, and it reads the order's Units to decide
        // whether the millimetre labels are shown.
        Localization();

  
        // When the window is recreated, the user's unsaved entries come back from WindowsManager
        // instead of the order. LoadState clears ReloadWindow, so the next Start reads the order
        // again.
        if (WM.ReloadWindow)
        {
            LoadState();
        }
        else
        {            
            LoadOrder();
        }
        // An open sheet selector has a keyboard of its own; closing it creates this one.
        if (!SheetsWindowIsShow) KeybInstantiate();
    }

    public void ItInPRODialog()
    {
        // The dialog instance is stored in ItInPRO; it is neither parented nor destroyed here.
        ItInPRO = Instantiate(ItInPROPrefab);
    }

    public void GoToPRO()
    {
        // Hands an external address to the platform to open, and the app keeps running.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sketchcutpro");
    }

    /// <summary>
    /// Copies the order into the controls. Sizes go straight into their Text components. Other
    /// values go into the parent InputFields, which then show the text through their child Text.
    /// </summary>
    private void LoadOrder()
    {
        ListLength.text = order.parameters._ListLength;
        ListWidth.text = order.parameters._ListWidth;
        Blade.text = order.parameters._Blade;
        Padding.text = order.parameters._Padding;
        T1.GetComponentInParent<InputField>().text = order.parameters.Edging1;
        T2.GetComponentInParent<InputField>().text = order.parameters.Edging2;
        T1Note.GetComponentInParent<InputField>().text = order.parameters.Edging1Note;
        T2Note.GetComponentInParent<InputField>().text = order.parameters.Edging2Note;
        Material.GetComponentInParent<InputField>().text = order.Material;
        Thickness.GetComponentInParent<InputField>().text = order.Thickness;
        Order.GetComponentInParent<InputField>().text = order._Order;
        Date.GetComponentInParent<InputField>().text = order.Date;
        ReadyDate.GetComponentInParent<InputField>().text = order.ReadyDate;
        Info.GetComponentInParent<InputField>().text = order.Info;

        // An unknown direction value falls back to the width toggle, and an unknown start corner
        // falls back to left-up, so one toggle in each group is always turned on here.
        switch (GP.order.parameters.Algoritm)
        {
            case Constants.ALGORITM_LENGTH:
                LengthWay.isOn = true;
                break;
            case Constants.ALGORITM_WIDTH:
                WidthWay.isOn = true;
                break;
            case Constants.ALGORITM_OPT:
                OptWay.isOn = true;
                break;
            default:
                WidthWay.isOn = true;
                break;
        }
        switch (GP.order.parameters.StartPoint)
        {
            case Constants.LEFT_UP:
                LUP.isOn = true;
                break;
            case Constants.LEFT_DOWN:
                LDN.isOn = true;
                break;
            case Constants.RIGHT_UP:
                RUP.isOn = true;
                break;
            case Constants.RIGHT_DOWN:
                RDN.isOn = true;
                break;
            default:
                LUP.isOn = true;
                break;
        }
        // Loading the stored values counts as no change. ChangeParameters stays false until
        // ReadParameters sees a different size text or direction.
        order.ChangeParameters = false;
    }

    /// <summary>
    /// Takes a chosen sheet length and width as text and writes them without checking them;
    /// ReadParameters checks them later. It then marks the selector closed and creates this
    /// window's keyboard again.
    /// </summary>
    public void ChangeSheetSize(string L, string W)
    {
        ListLength.text = L;
        ListWidth.text = W;
        SheetsWindowIsShow = false;
        KeybInstantiate();
    }

    public void KeybInstantiate()
    {
        // Each call makes a new keyboard from WindowsManager's current prefab and overwrites Keyb;
        // an instance that Keyb held before is not destroyed here.
        Keyb = Instantiate(WM.Active_KeybPrefab);
    }

    private void Localization()
    {
        // Every title reads a fixed entry of GP.Lng, so the language table loaded into
        // GlobalParameters must contain each index used below.
        Header.text = GP.Lng[32]; 
        SheetTitle.text = GP.Lng[66];
        BladeTitle.text = GP.Lng[67];
        PadTitle.text = GP.Lng[68];
        FirstCutTitle.text = GP.Lng[70];
        LWTitle.text = GP.Lng[71];
        WWTitle.text = GP.Lng[72];
        OWTitle.text = GP.Lng[73];
        EdgingTitle.text = GP.Lng[74];
        T1Title.text = GP.Lng[75];
        T2Title.text = GP.Lng[76];
        // The unit labels next to the size fields show only in millimetre mode; in inch modes the
        // values carry their own inch mark, as the zero defaults in ReadParameters show.
        if (GP.order.parameters.Units == Constants.UNITS_MM)
        {
            mm1Title.text = GP.Lng[85];
            mm2Title.text = GP.Lng[85];
            mm3Title.text = GP.Lng[85];
        }
        else
        {
            mm1Title.text = string.Empty;
            mm2Title.text = string.Empty;
            mm3Title.text = string.Empty;
        }
       
        MatTitle.text = GP.Lng[61];
        ThickTitle.text = GP.Lng[62];
        OrderTitle.text = GP.Lng[60];
        DateTitle.text = GP.Lng[63];
        RDateTitle.text = GP.Lng[64];
        InfTitle.text = GP.Lng[65];
        SPTitle.text = GP.Lng[78];
        // Uses the same language entry as ThickTitle.
        EdgeThickTitle.text = GP.Lng[62];
        LLText.text = GP.Lng[40];
        LWText.text = GP.Lng[41];
        SheetsText.text = GP.Lng[42];

        if (ProADButton != null)
        {
            ProADButton.sprite = GP.AD_Sprite;
        }
    }

    /// <summary>
    /// Moves focus to the next field when Next is pressed. Size fields are switched through
    /// WindowsManager by name, and ordinary InputFields by focus. The order is length, width, kerf,
    /// padding, edging 1 note, edging 1, edging 2 note, edging 2, material, thickness, order, date,
    /// ready date, info, and then back to length.
    /// </summary>
    public void NextEditText()
    {
        if (SheetsWindowIsShow)
        {
            // The sheet selector covers this window, so Next moves through its fields.
            SelectSheet.GetComponent<SelectSheetScript>().NextEditText();
            return;
        }

        // Only logs which object the event system has selected; the navigation below does not use
        // it.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
           Debug.Log(EventSystem.current.currentSelectedGameObject.name);
        }
        else
        {           
            Debug.Log("not selected");
        }
       
        // A non-null SelectedEditText means a size field is active. The match is by GameObject
        // name, so each size field's name must be unique within the window.
        if (WM.SelectedEditText != null)
        {
            if (WM.SelectedEditText.name.Equals(ListLength.name))
            { 
                WM.OnSelected(ListWidth.name);
                Debug.Log("1");
            }
            else
            {
                if (WM.SelectedEditText.name.Equals(ListWidth.name))
                {
                     WM.OnSelected(Blade.name);
                     Debug.Log("2");
                }
                else
                {
                    if (WM.SelectedEditText.name.Equals(Blade.name))
                    {                       
                        WM.OnSelected(Padding.name);
                        Debug.Log("3");
                    }
                    else
                    {
                        if (WM.SelectedEditText.name.Equals(Padding.name))
                        {
                            // Leaving padding clears the WindowsManager selection before the
                            // edging note gets focus, so a size field and an InputField are never
                            // active together.
                            WM.OffSelected();
                            T1Note.GetComponentInParent<InputField>().ActivateInputField();                           
                        }
                    }
                }
            }
        }        
        else
        {
            // No size field is selected, so the chain finds the InputField that has focus,
            // deactivates it and activates the next one.
            if (T1Note.GetComponentInParent<InputField>().isFocused)
            {
                T1Note.GetComponentInParent<InputField>().DeactivateInputField();
                T1.GetComponentInParent<InputField>().ActivateInputField();
            }
            else
            {
                if (T1.GetComponentInParent<InputField>().isFocused)
                {
                    T1.GetComponentInParent<InputField>().DeactivateInputField();
                    T2Note.GetComponentInParent<InputField>().ActivateInputField();
                }
                else
                {
                    if (T2Note.GetComponentInParent<InputField>().isFocused)
                    {
                        T2Note.GetComponentInParent<InputField>().DeactivateInputField();
                        T2.GetComponentInParent<InputField>().ActivateInputField();
                    }
                    else
                    {
                        if (T2.GetComponentInParent<InputField>().isFocused)
                        {
                            T2.GetComponentInParent<InputField>().DeactivateInputField();
                            Material.GetComponentInParent<InputField>().ActivateInputField();
                        }
                        else
                        {
                            if (Material.GetComponentInParent<InputField>().isFocused)
                            {
                                Material.GetComponentInParent<InputField>().DeactivateInputField();
                                Thickness.GetComponentInParent<InputField>().ActivateInputField();
                            }
                            else
                            {
                                if (Thickness.GetComponentInParent<InputField>().isFocused)
                                {
                                    Thickness.GetComponentInParent<InputField>().DeactivateInputField();
                                    Order.GetComponentInParent<InputField>().ActivateInputField();
                                }
                                else
                                {
                                    if (Order.GetComponentInParent<InputField>().isFocused)
                                    {
                                        Order.GetComponentInParent<InputField>().DeactivateInputField();
                                        Date.GetComponentInParent<InputField>().ActivateInputField();
                                    }
                                    else
                                    {
                                        if (Date.GetComponentInParent<InputField>().isFocused)
                                        {
                                            Date.GetComponentInParent<InputField>().DeactivateInputField();
                                            ReadyDate.GetComponentInParent<InputField>().ActivateInputField();
                                        }
                                        else
                                        {
                                            if (ReadyDate.GetComponentInParent<InputField>().isFocused)
                                            {
                                                ReadyDate.GetComponentInParent<InputField>().DeactivateInputField();
                                                Info.GetComponentInParent<InputField>().Select();
                                            }
                                            else
                                            {
                                                if (Info.GetComponentInParent<InputField>().isFocused)
                                                { 
                                                    // Leaving Info clears the event system selection,
                                                    // removes a trailing tab from its text, shows the
                                                    // keyboard again if it is hidden and wraps round to
                                                    // sheet length.
                                                    EventSystem.current.SetSelectedGameObject(null);
                                                    // The length check keeps Substring from throwing on
                                                    // an empty field. For example, "note\t" has length
                                                    // 5, so its last character is read at index 4 and
                                                    // the text becomes "note".
                                                    if ((Info.GetComponentInParent<InputField>().text.Length>0) && (Info.GetComponentInParent<InputField>().text.Substring(Info.GetComponentInParent<InputField>().text.Length - 1, 1).Equals("\t")))
                                                {
                                                        Info.GetComponentInParent<InputField>().text = Info.GetComponentInParent<InputField>().text.Substring(0, Info.GetComponentInParent<InputField>().text.Length - 1);
                                                }
                                                   
                                                    if (!Keyb.GetComponent<KeyboardScript>().Show)
                                                    {
                                                        Keyb.GetComponent<KeyboardScript>().ShowClose();
                                                    }
                                                    WM.OnSelected(ListLength.name);
                                                }
                                                else
                                                {
                                                    // With no size field selected and no chained field
                                                    // focused, Next starts again at sheet length.
                                                    WM.OnSelected(ListLength.name);
                                                } 
                                            }    
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the sheet selector as a child that covers this window. The size selection is cleared
    /// and the keyboard is destroyed at once, so only the selector's keyboard is present while it
    /// is open.
    /// </summary>
    public void SelectSheetClick()
    {
        WM.OffSelected();       
        SheetsWindowIsShow = true;
        DestroyImmediate(Keyb);
        SelectSheet = Instantiate(SelectSheetPrefab);
        SelectSheet.transform.SetParent(gameObject.transform, false);
        // The local position is copied, and then the two inset calls pin the child to the left and
        // bottom edges at this window's full width and height, so it covers the window exactly.
        SelectSheet.GetComponent<RectTransform>().localPosition = gameObject.GetComponent<RectTransform>().localPosition;
        SelectSheet.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, gameObject.GetComponent<RectTransform>().rect.width);
        SelectSheet.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, gameObject.GetComponent<RectTransform>().rect.height);
    }

    /// <summary>
    /// Turns the InputFields, all seven toggles and the sheets button on or off together. The four
    /// size Text fields are not changed here.
    /// </summary>
    private void ONOFF_UI(bool onoff)
    {
        T1.GetComponentInParent<InputField>().interactable = onoff;
        T2.GetComponentInParent<InputField>().interactable = onoff;
        T1Note.GetComponentInParent<InputField>().interactable = onoff;
        T2Note.GetComponentInParent<InputField>().interactable = onoff;
        Material.GetComponentInParent<InputField>().interactable = onoff;
        Thickness.GetComponentInParent<InputField>().interactable = onoff;
        Order.GetComponentInParent<InputField>().interactable = onoff;
        Date.GetComponentInParent<InputField>().interactable = onoff;
        ReadyDate.GetComponentInParent<InputField>().interactable = onoff;
        Info.GetComponentInParent<InputField>().interactable = onoff;
        LengthWay.interactable = onoff;
        WidthWay.interactable = onoff;
        OptWay.interactable = onoff;
        LUP.interactable = onoff;
        LDN.interactable = onoff;
        RUP.interactable = onoff;
        RDN.interactable = onoff;
        SheetsButton.interactable = onoff;
    }

    /// <summary>
    /// Checks the four size fields, writes all values into GP.order when they pass, and returns
    /// whether the entries were accepted. MyUtils.CheckString checks each size against a limit in
    /// the current units, and each failure turns the text red and sets the flag for its kind.
    /// </summary>
    public bool ReadParameters()
    {
        NullSizeExist = false;
        EmptyExist = false;
        BigSizeExist = false;
        ErrorExist = false;
        bool Valid = true;                  
        // Both sheet sizes use the global MAX_LENGTH_LIMIT. Kerf and padding are checked only when
        // both sheet sizes pass, because their limit comes from the sheet length.
        int Result = MyUtils.CheckString(ListLength.text, GP.order.parameters.Units, Constants.MAX_LENGTH_LIMIT);
        switch (Result)
        {
            case Constants.SIZE_ERROR:
                {
                    ListLength.color = Color.red;
                    Valid = false;
                    ErrorExist = true;
                }
                break;
            case Constants.SIZE_NULL:
                {
                    NullSizeExist = true;
                    ListLength.color = Color.red;
                    Valid = false;
                }
                break;
            case Constants.SIZE_EMPTY:
                {
                    EmptyExist = true;
                    ListLength.color = Color.red;
                    Valid = false;
                }
                break;
            case Constants.SIZE_BIG:
                {
                    BigSizeExist = true;
                    ListLength.color = Color.red;
                    Valid = false;
                }
                break;
            case Constants.SIZE_OK:
                {
                    ListLength.color = Color.black;
                }
                break;
        }
        Result = MyUtils.CheckString(ListWidth.text, GP.order.parameters.Units, Constants.MAX_LENGTH_LIMIT);
        switch (Result)
        {
            case Constants.SIZE_ERROR:
                {
                    ListWidth.color = Color.red;
                    Valid = false;
                    ErrorExist = true;
                }
                break;
            case Constants.SIZE_NULL:
                {                    
                    NullSizeExist = true;
                    ListWidth.color = Color.red;
                    Valid = false;
                }
                break;
            case Constants.SIZE_EMPTY:
                {                    
                    EmptyExist = true;
                    ListWidth.color = Color.red;
                    Valid = false;
                }
                break;
            case Constants.SIZE_BIG:
                {
                    BigSizeExist = true;
                    ListWidth.color = Color.red;
                    Valid = false;
                }
                break;
            case Constants.SIZE_OK:
                {
                    ListWidth.color = Color.black;
                }
                break;
        }
        if (Valid)
        {
            // LL is the sheet length converted to millimetres. int.Parse would throw on a
            // non-integer string, but this runs only after CheckString accepted the length.
            int LL = int.Parse(MyUtils.ConvertSize(ListLength.text, GP.order.parameters.Units, Constants.UNITS_MM));          
            // Kerf is limited by LL / 3, so a 2800 mm sheet gives 933 after integer division.
            Result = MyUtils.CheckString(Blade.text, GP.order.parameters.Units, LL / 3);
            switch (Result)
            {
                case Constants.SIZE_ERROR:
                    {
                        Blade.color = Color.red;
                        Valid = false;
                        ErrorExist = true;
                    }
                    break;
                // For kerf, a zero or empty value is not an error. It is replaced by a zero in the
                // current units' format (with an inch mark for units 2 and 3) and the field is
                // valid, shown in black.
                case Constants.SIZE_NULL:
                    {
                        switch (GP.order.parameters.Units)
                        {
                            case Constants.UNITS_MM:
                                Blade.text = "0";
                                break;
                            case Constants.UNITS_DECIMAL_INCHES:
                                Blade.text = "0\"";
                                break;
                            case Constants.UNITS_IMPERIAL_INCHES:
                                Blade.text = "0\"";
                                break;
                        }                        
                        Blade.color = Color.black;
                    }
                    break;
                case Constants.SIZE_EMPTY:
                    {
                        switch (GP.order.parameters.Units)
                        {
                            case Constants.UNITS_MM:
                                Blade.text = "0";
                                break;
                            case Constants.UNITS_DECIMAL_INCHES:
                                Blade.text = "0\"";
                                break;
                            case Constants.UNITS_IMPERIAL_INCHES:
                                Blade.text = "0\"";
                                break;
                        }
                        Blade.color = Color.black;
                    }
                    break;
                case Constants.SIZE_BIG:
                    {
                        BigSizeExist = true;
                        Blade.color = Color.red;
                        Valid = false;
                    }
                    break;
                case Constants.SIZE_OK:
                    {
                        Blade.color = Color.black;
                    }
                    break;
            }
            // Padding follows the same rules as kerf: the same LL / 3 limit applies, and a zero or
            // empty value becomes a zero in the current units.
            Result = MyUtils.CheckString(Padding.text, GP.order.parameters.Units, LL / 3);
            switch (Result)
            {
                case Constants.SIZE_ERROR:
                    {
                        Padding.color = Color.red;
                        Valid = false;
                        ErrorExist = true;
                    }
                    break;
                case Constants.SIZE_NULL:
                    {
                        switch (GP.order.parameters.Units)
                        {
                            case Constants.UNITS_MM:
                                Padding.text = "0";
                                break;
                            case Constants.UNITS_DECIMAL_INCHES:
                                Padding.text = "0\"";
                                break;
                            case Constants.UNITS_IMPERIAL_INCHES:
                                Padding.text = "0\"";
                                break;
                        }
                        Padding.color = Color.black;
                    }
                    break;
                case Constants.SIZE_EMPTY:
                    {
                        switch (GP.order.parameters.Units)
                        {
                            case Constants.UNITS_MM:
                                Padding.text = "0";
                                break;
                            case Constants.UNITS_DECIMAL_INCHES:
                                Padding.text = "0\"";
                                break;
                            case Constants.UNITS_IMPERIAL_INCHES:
                                Padding.text = "0\"";
                                break;
                        }
                        Padding.color = Color.black;
                    }
                    break;
                case Constants.SIZE_BIG:
                    {                        
                        BigSizeExist = true;
                        Padding.color = Color.red;                      
                        Valid = false;
                    }
                    break;
                case Constants.SIZE_OK:
                    {
                        Padding.color = Color.black;
                    }
                    break;
            }           
        }

        // Values are written back only when every size passed. Otherwise GP.order keeps its old
        // values and only the field colours, plus any zeroed kerf or padding text, change.
        if (Valid)
        {
           
            // Free-text fields are copied without comparison, so editing them never sets
            // ChangeParameters.
            GP.order._Order = Order.GetComponentInParent<InputField>().text;
            GP.order.Material = Material.GetComponentInParent<InputField>().text;
            GP.order.Date = Date.GetComponentInParent<InputField>().text;
            GP.order.Thickness = Thickness.GetComponentInParent<InputField>().text;            
            GP.order.ReadyDate = ReadyDate.GetComponentInParent<InputField>().text;
            GP.order.Info = Info.GetComponentInParent<InputField>().text;

            //--------------------------------- UPDATE Parameters  -----------------------------------
            Debug.Log("read params GP._ListLenght = " + GP.order.parameters._ListLength + "   ListLength.text = " + ListLength.text);
            // The sizes are compared as entered text, not as converted values, so any difference
            // in the text marks the parameters as changed.
            if (!GP.order.parameters._ListLength.Equals(ListLength.text))
            {
                GP.order.parameters._ListLength = ListLength.text;
                GP.order.ChangeParameters = true;
            }

            if (!GP.order.parameters._ListWidth.Equals(ListWidth.text))
            {
                GP.order.parameters._ListWidth = ListWidth.text;
                GP.order.ChangeParameters = true;
            }

            if (!GP.order.parameters._Blade.Equals(Blade.text))
            {
                GP.order.parameters._Blade = Blade.text;
                GP.order.ChangeParameters = true;
            }

            if (!GP.order.parameters._Padding.Equals(Padding.text))
            {
                GP.order.parameters._Padding = Padding.text;
                GP.order.ChangeParameters = true;
            }
      
            // The millimetre integers are worked out again from the stored strings on every
            // accepted read, even when nothing changed.
            GP.order.parameters.Blade = int.Parse(MyUtils.ConvertSize(GP.order.parameters._Blade, GP.order.parameters.Units, Constants.UNITS_MM));
            GP.order.parameters.Padding = int.Parse(MyUtils.ConvertSize(GP.order.parameters._Padding, GP.order.parameters.Units, Constants.UNITS_MM));
            GP.order.parameters.ListLength_mm = int.Parse(MyUtils.ConvertSize(GP.order.parameters._ListLength, GP.order.parameters.Units, Constants.UNITS_MM));           
            GP.order.parameters.ListWidth_mm = int.Parse(MyUtils.ConvertSize(GP.order.parameters._ListWidth, GP.order.parameters.Units, Constants.UNITS_MM));
             
            // If no direction toggle is on, the length direction is used. If no corner toggle is
            // on, StartPoint keeps its previous value.
            int Way = Constants.ALGORITM_LENGTH;
            if (LengthWay.isOn)
            {
                Way = Constants.ALGORITM_LENGTH;
            }
            else
            {
                if (WidthWay.isOn)
                {
                    Way = Constants.ALGORITM_WIDTH;
                }
                else if (OptWay.isOn)
                {
                    Way = Constants.ALGORITM_OPT;
                }
            }

            // Only a direction change sets ChangeParameters here. The edging values and start
            // corner below are stored without setting it.
            if (Way != GP.order.parameters.Algoritm)
            {
                GP.order.ChangeParameters = true;
            }

            GP.order.parameters.Algoritm = Way;
            GP.order.parameters.Edging1 = T1.GetComponentInParent<InputField>().text;
            GP.order.parameters.Edging2 = T2.GetComponentInParent<InputField>().text;
            GP.order.parameters.Edging1Note = T1Note.GetComponentInParent<InputField>().text;
            GP.order.parameters.Edging2Note = T2Note.GetComponentInParent<InputField>().text;
            if (LUP.isOn)
            {
                GP.order.parameters.StartPoint = Constants.LEFT_UP;
            }
            else
            {
                if (LDN.isOn)
                {
                    GP.order.parameters.StartPoint = Constants.LEFT_DOWN;
                }
                else
                {
                    if (RUP.isOn)
                    {
                        GP.order.parameters.StartPoint = Constants.RIGHT_UP;
                    }
                    else if (RDN.isOn)
                    {
                        GP.order.parameters.StartPoint = Constants.RIGHT_DOWN;
                    }
                }
            }
            //---------------------  END UPDATE Parameters  ------------------------------------------

        }
        // Messages are joined in a fixed order: empty, too big, zero, then error, each on its own
        // line. The error text has no trailing newline.
        string Mess = string.Empty;        
        if (EmptyExist)
        {
            Mess = Mess + GP.Lng[114] + "\n";
        }
        if (BigSizeExist)
        {
            Mess = Mess + GP.Lng[117] + "\n";
        }
        if (NullSizeExist)
        {
            Mess = Mess + GP.Lng[99] + "\n";
        }
        if (ErrorExist)
        {
            Mess += GP.Lng[116];
        }
        // Every flag is set together with Valid = false, so this branch adds the warning window.
        // The return value is false in either case.
        if (EmptyExist || BigSizeExist || ErrorExist || NullSizeExist)
        {
            WarningWindow = Instantiate(WM.Active_WarningWindow);
            WarningWindow.GetComponent<WarningScript>().SetMessage(GP.Lng[13], Mess);           
            Valid = false;
        }

        if (Valid)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys the keyboard and, when it is open, the sheet selector child, so neither stays
    /// behind after this window is gone.
    /// </summary>
    private void OnDestroy()
    {       
        DestroyImmediate(Keyb);
        if (SheetsWindowIsShow)
        {
            DestroyImmediate(SelectSheet);
        }       
    }

    /// <summary>
    /// Stores the unsaved entries in WindowsManager so that a recreated window can restore them
    /// through LoadState. If the selector is open, it saves its own state first.
    /// </summary>
    public void SaveState()
    {
        Debug.Log("params save state" + ListLength.text);
        // Strings use slots 0 to 13 and toggles use slots 0 to 6, so WindowsManager's arrays must
        // be at least that long.
        WM.Sets_SheetsWindowON = SheetsWindowIsShow;
        Debug.Log("params save state2" + ListLength.text);
        if (SheetsWindowIsShow)
        {           
            SelectSheet.GetComponent<SelectSheetScript>().SaveState();
        }

        Debug.Log("params save state3" + ListLength.text);
        WM.Sets_State_Strings[0] = ListLength.text;
        WM.Sets_State_Strings[1] = ListWidth.text;
        WM.Sets_State_Strings[2] = Blade.text;
        WM.Sets_State_Strings[3] = Padding.text;
        // The order is edging 1, its note, edging 2, its note. LoadState reads the slots in this
        // same order, so the two lists must change together.
        WM.Sets_State_Strings[4] = T1.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[5] = T1Note.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[6] = T2.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[7] = T2Note.GetComponentInParent<InputField>().text;
        Debug.Log("Material save " + Material.text);
        WM.Sets_State_Strings[8] = Material.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[9] = Thickness.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[10] = Order.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[11] = Date.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[12] = ReadyDate.GetComponentInParent<InputField>().text;
        WM.Sets_State_Strings[13] = Info.GetComponentInParent<InputField>().text;

        WM.Sets_State_Toggle[0] = LengthWay.isOn;
        WM.Sets_State_Toggle[1] = WidthWay.isOn;
        WM.Sets_State_Toggle[2] = OptWay.isOn;
        WM.Sets_State_Toggle[3] = LUP.isOn;
        WM.Sets_State_Toggle[4] = LDN.isOn;
        WM.Sets_State_Toggle[5] = RUP.isOn;
        WM.Sets_State_Toggle[6] = RDN.isOn;
    }

    /// <summary>
    /// Restores what SaveState stored, including an open sheet selector, and then clears both
    /// WindowsManager flags.
    /// </summary>
    private void LoadState()
    {
        Debug.Log("params load state");
        SheetsWindowIsShow = WM.Sets_SheetsWindowON;
        if (SheetsWindowIsShow)
        {
            // The selector is reopened before the fields are filled. It is parented to this window
            // and has its own keyboard; this window's one is created when the selector closes.
            SelectSheetClick();
        }
        ListLength.text = WM.Sets_State_Strings[0];
        ListWidth.text = WM.Sets_State_Strings[1];
        Blade.text = WM.Sets_State_Strings[2];
        Padding.text = WM.Sets_State_Strings[3];
        T1.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[4];
        T1Note.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[5];
        T2.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[6];
        T2Note.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[7];
        Debug.Log("Material load " + WM.Sets_State_Strings[8]);
        Material.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[8];
        Thickness.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[9];
        Order.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[10];
        Date.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[11];
        ReadyDate.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[12];
        Info.GetComponentInParent<InputField>().text = WM.Sets_State_Strings[13];
        LengthWay.isOn = WM.Sets_State_Toggle[0];
        WidthWay.isOn = WM.Sets_State_Toggle[1];
        OptWay.isOn = WM.Sets_State_Toggle[2];
        LUP.isOn = WM.Sets_State_Toggle[3];
        LDN.isOn = WM.Sets_State_Toggle[4];
        RUP.isOn = WM.Sets_State_Toggle[5];
        RDN.isOn = WM.Sets_State_Toggle[6];  
        // Clearing these here means a saved state is restored only once, and a later opening reads
        // from the order again.
        WM.Sets_SheetsWindowON = false;
        WM.ReloadWindow = false;
    }
}
