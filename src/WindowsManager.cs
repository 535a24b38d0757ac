/*
 * Keeps one window at a time inside a background panel. It chooses the window prefabs by device
 * type and screen orientation, destroys the current window and instantiates the next one, and
 * re-lays it out when the screen turns. Before it leaves a settings, parts or snips window, it
 * asks that window's script to read its input; if the read fails, the old window stays open and
 * its toggle is switched back on. An orientation change saves the open data window's state, moves
 * the menu and background under the matching container, refreshes the prefab set and rebuilds the
 * window. It also tracks the selected text, input field or checkbox, and it drives the menu
 * toggles, the ad banner and the save button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

/// <summary>
/// Expects GlobalParameters, ADS_Script and IOScript on the same GameObject, because it fetches
/// each of them with GetComponent on its own gameObject.
/// </summary>
public class WindowsManager : MonoBehaviour
{
    // Канвас
    [SerializeField]
    private GameObject Canvas;

    // GDPR Менеджер
    [SerializeField]
    private GameObject GDPRPrefab;

    [SerializeField]
    private bool Containers;

    // Элементы интерфейса
    // Переключатели окон
    [SerializeField]
    private GameObject Menu_Portrait;
    [SerializeField]
    private GameObject Menu_Landscape;
    /// <summary>
    /// These two background panels are read in Start, only to capture their RectTransform sizes.
    /// </summary>
    [SerializeField]
    private GameObject Fon_Portrait;
    [SerializeField]
    private GameObject Fon_Landscape;
    [SerializeField]
    private bool Menu_Fon;
    /// <summary>
    /// Parent of every window that ChangeWindow instantiates. Set_UI_To_Screen moves it between
    /// PortretFon and LandscapeFon.
    /// </summary>
    [SerializeField]
    public GameObject Fon;
    [SerializeField]
    public GameObject TopMenu;

    [SerializeField]
    private bool SMART;
    /// <summary>
    /// Phone prefabs in this group are used in both orientations. The _PORT and _LAND groups below
    /// hold the phone windows that are swapped when the orientation changes.
    /// </summary>
    [SerializeField]
    private GameObject Parameters_SMART;
    [SerializeField]
    private GameObject Parts_SMART;
    [SerializeField]
    private GameObject Snips_SMART;
    [SerializeField]
    private GameObject Sheets_SMART;
    [SerializeField]
    private GameObject Cut_SMART;
    [SerializeField]
    private GameObject LNG_SMART;
    [SerializeField]
    private GameObject Del_SMART;
    [SerializeField]
    private GameObject Warning_SMART;
    [SerializeField]
    private GameObject Select_SMART;
    [SerializeField]
    private GameObject Units_SMART;
    [SerializeField]
    private GameObject Device_SMART;
    [SerializeField]
    private GameObject NewFolder_SMART;
    [SerializeField]
    private GameObject Exit_SMART;
    [SerializeField]
    private GameObject GetPRO_SMART;
    [SerializeField]
    private GameObject KeyBoard_SMART;
    [SerializeField]
    private bool SMART_PORTRAIT;
    /// <summary>
    /// Phone prefabs chosen by SetUIPrefabs for the two portrait codes. The _LAND group is chosen
    /// for the two landscape codes.
    /// </summary>
    [SerializeField]
    private GameObject FileMenu_SMART_PORT;
    [SerializeField]
    private GameObject FileDialog_SMART_PORT;
    [SerializeField]
    private GameObject PDF_SMART_PORT;
    [SerializeField]
    private GameObject Edging_SMART_PORT;
    [SerializeField]
    private GameObject Editor_SMART_PORT;
    [SerializeField]
    private GameObject Results_SMART_PORT;
    [SerializeField]
    private bool SMART_LANDSCAPE;
    [SerializeField]
    private GameObject FileMenu_SMART_LAND;
    [SerializeField]
    private GameObject FileDialog_SMART_LAND;
    [SerializeField]
    private GameObject PDF_SMART_LAND;
    [SerializeField]
    private GameObject Edging_SMART_LAND;
    [SerializeField]
    private GameObject Editor_SMART_LAND;
    [SerializeField]
    private GameObject Results_SMART_LAND;

    [SerializeField]
    private bool UNI_WINDOWS;
    [SerializeField]
    public GameObject StartWindow;
    [SerializeField]
    public GameObject ResultsStartWindow;

    [SerializeField]
    private bool PAD;
    /// <summary>
    /// Tablet prefabs in this group serve both orientations. Only parts, edging and editor have
    /// separate portrait and landscape versions.
    /// </summary>
    [SerializeField]
    private GameObject FileMenu_PAD;
    [SerializeField]
    private GameObject FileDialog_PAD;
    [SerializeField]
    private GameObject PDF_PAD;
    [SerializeField]
    private GameObject Parameters_PAD;
    [SerializeField]
    private GameObject Snips_PAD;
    [SerializeField]
    private GameObject Sheets_PAD;
    [SerializeField]
    private GameObject Results_PAD;
    [SerializeField]
    private GameObject Cut_PAD;
    [SerializeField]
    private GameObject LNG_PAD;
    [SerializeField]
    private GameObject Del_PAD;
    [SerializeField]
    private GameObject Warning_PAD;
    [SerializeField]
    private GameObject Select_PAD;
    [SerializeField]
    private GameObject Units_PAD;
    [SerializeField]
    private GameObject Device_PAD;
    [SerializeField]
    private GameObject NewFolder_PAD;
    [SerializeField]
    private GameObject Exit_PAD;
    [SerializeField]
    private GameObject GetPRO_PAD;
    [SerializeField]
    private GameObject KeyBoard_PAD;
    [SerializeField]
    private bool PAD_PORTRAIT;
    /// <summary>
    /// Tablet prefabs chosen for the two portrait codes. The _LAND group below is chosen for the
    /// two landscape codes.
    /// </summary>
    [SerializeField]
    private GameObject Parts_PAD_PORT;
    [SerializeField]
    private GameObject Edging_PAD_PORT;
    [SerializeField]
    private GameObject Editor_PAD_PORT;
    [SerializeField]
    private bool PAD_LANDSCAPE;
    [SerializeField]
    private GameObject Parts_PAD_LAND;
    [SerializeField]
    private GameObject Edging_PAD_LAND;
    [SerializeField]
    private GameObject Editor_PAD_LAND;

    [SerializeField]
    private bool MenuButtons;
    /// <summary>
    /// One toggle for each main window. CheckToggle opens a window only while its toggle is on, and
    /// OnOffMenu enables or disables all seven toggles together.
    /// </summary>
    [SerializeField]
    private Toggle CheckMenu;
    [SerializeField]
    private Toggle CheckParameters;
    [SerializeField]
    private Toggle CheckParts;
    [SerializeField]
    private Toggle CheckSnips;
    [SerializeField]
    private Toggle CheckEdging;
    [SerializeField]
    private Toggle CheckResult;
    [SerializeField]
    private Toggle CheckEdit;
    [SerializeField]
    private Button SaveButton;
    [SerializeField]
    private Button RotateButton;
    [SerializeField]
    private Text StatusString;

    /// <summary>
    /// Set_UI_To_Screen moves Menu and Fon under the portrait or landscape containers below and
    /// takes FonRect from the chosen background container.
    /// </summary>
    [SerializeField]
    private GameObject Menu;
    [SerializeField]
    private GameObject PortretMenu;
    [SerializeField]
    private GameObject LandscapeMenu;
    [SerializeField]
    private GameObject PortretFon;
    [SerializeField]
    private GameObject LandscapeFon;
    /// <summary>
    /// The single window instance currently on screen. ChangeWindow destroys it before it
    /// instantiates the next one, and the per-window scripts are reached through it with
    /// GetComponent.
    /// </summary>
    private GameObject Window;

    // Префабы окон
    [SerializeField]
    private GameObject Active_Menu;
    [SerializeField]
    private GameObject Active_NFD;
    [SerializeField]
    private GameObject Active_PDF;
    [SerializeField]
    private GameObject Active_Parameters;
    [SerializeField]
    private GameObject Active_Sheets;
    [SerializeField]
    private GameObject Active_Parts;
    [SerializeField]
    private GameObject Active_Snips;
    [SerializeField]
    private GameObject Active_Results;
    [SerializeField]
    private GameObject Active_Edging;
    [SerializeField]
    private GameObject Active_Editor;
    [SerializeField]
    private GameObject Active_Cut;
    [SerializeField]
    private GameObject Active_LNG;
    [SerializeField]
    private GameObject Active_Help;
    [SerializeField]
    private GameObject Active_Units;
    [SerializeField]
    private GameObject Active_Device;
    [SerializeField]
    private GameObject Active_NewFolder;
    [SerializeField]
    private GameObject Active_Exit;
    [SerializeField]
    private GameObject Active_FromMe;
    [SerializeField]
    private GameObject Active_PRO;

    // Префабы окон ошибок и выбора материала
    public GameObject Active_WarningWindow;
    public GameObject Active_DelWindow;
    public GameObject Active_SelectWindow;
    public GameObject Active_KeybPrefab;

    // Transform Фона и окон
    private Transform FonTransform;
    private Transform TopTransform;

    // Параметры детали
    private GlobalParameters GP;

    // Активное окно
    public int ActiveWindow;
    /// <summary>
    /// ChangeWindow sets this to the previous ActiveWindow only when the id actually changes and
    /// the old window closed. Rebuilding the same window leaves it as it was.
    /// </summary>
    public int LastWindow;

    // Ориентация устройства
    private int ActiveOrientation;

    // Размеры фона
    public Rect FonRect;

    /// <summary>
    /// When true, ChangeWindow leaves the menu toggles' interactable state alone. Set_UI_To_Screen
    /// sets it before rebuilding a data window after a turn.
    /// </summary>
    public bool ReloadWindow;

    /// <summary>
    /// ChangeWindow clears this when the old window's read fails, which blocks the switch.
    /// ChangeWindow sets it back to true at its end, so one failure affects only that call.
    /// </summary>
    private bool OldWindowIsClosed = true;

    // Состояние окон
    public bool Sets_SheetsWindowON;
    public string[] Sets_State_Sheets;
    public string[] Sets_State_Strings = new string[14];
    public bool[] Sets_State_Toggle = new bool[8];
    public string[] Parts_State_Strings;
    public string[] Snips_State_Strings;
    public int[] Edging_State;
    public string[] Edging_State_Strings;
    /// <summary>
    /// hColor tints the cell that OnSelected highlights in parts and snips windows. OffSelected
    /// restores the cell to white.
    /// </summary>
    public Color hColor = new Color32(100, 150, 225, 255);
    public Color wColor = new Color32(200, 200, 200, 255);

    // Размеры фона для разных ориентаций
    private Rect FonRect_LAND;
    private Rect FonRect_PORT;

    // Размеры дисплея до запуска скрипта
    private int updateHeight;

    /// <summary>
    /// Fetched in Start. ChangeWindow uses it to hide the banner on the file menu and show it on
    /// every other window.
    /// </summary>
    private ADS_Script ADS;

    /// <summary>
    /// OnSelected clears all three before it sets SelectedEditText. GetSelected returns the first
    /// non-null one in the order text, input field, checkbox.
    /// </summary>
    public GameObject SelectedEditText;
    public GameObject SelectedInputField;
    public GameObject SelectedCheckBox;

    /// <summary>
    /// Text of the selected element at the moment it was selected. OffSelected compares against it
    /// to decide whether the parts table must be redrawn.
    /// </summary>
    private string SelectedOldText=string.Empty;

    // Init
    void Start()
    {
        // Caches components, transforms and both background sizes, and records the starting screen
        // height that Update compares against.
        GP = gameObject.GetComponent<GlobalParameters>();

        FonTransform = Fon.transform;
        TopTransform = TopMenu.transform;

        FonRect_LAND = Fon_Landscape.GetComponent<RectTransform>().rect;
        FonRect_PORT = Fon_Portrait.GetComponent<RectTransform>().rect;

        // Update watches for a change in this value to detect that the screen was turned.
        updateHeight = Screen.height;

        ADS= gameObject.GetComponent<ADS_Script>();
    }

    public void AfterStart()
    {
        // Picks the orientation from the screen's aspect. For example, 1080x1920 gives portrait
        // and 1920x1080 gives landscape; a square screen also counts as landscape, because height
        // is not greater than width.
        GP = gameObject.GetComponent<GlobalParameters>();

        if (Screen.height>Screen.width)
        {
            GP.Device_Orientation = Constants.ORIENTATION_PORTRAIT;
        }
        else
        {
            GP.Device_Orientation = Constants.ORIENTATION_LANDSCAPE;
        }

        // With ActiveWindow still 0 at this point, Set_UI_To_Screen only reparents the layout and
        // chooses the prefabs; it rebuilds no window.
        Set_UI_To_Screen(GP.Device_Orientation);

        Localization(GP.Lng);
    }    

    public void Localization(string[] lng)
    {
        // Uses entries 30 and 32 to 37 of the language array, so the array needs at least 38
        // entries. GameObject.Find returns only active objects, so each label must be active in
        // the scene, or the GetComponent call has nothing to work on.
        GameObject.Find("MenuLabel").GetComponent<Text>().text = lng[30];
        GameObject.Find("SettingsLabel").GetComponent<Text>().text = lng[32];
        GameObject.Find("PartsLabel").GetComponent<Text>().text = lng[33];
        GameObject.Find("SnipsLabel").GetComponent<Text>().text = lng[34];
        GameObject.Find("EdgesLabel").GetComponent<Text>().text = lng[35];
        GameObject.Find("ResultsLabel").GetComponent<Text>().text = lng[36];
        GameObject.Find("EditLabel").GetComponent<Text>().text = lng[37];
    }

    public void Set_UI_To_Screen(int orientation)
    {
        Debug.Log("Set UI to Screen");

        // Both landscape codes share one layout, and any other code gets the portrait layout.
        // FonRect becomes the size of the chosen background container, which ChangeWindow uses to
        // size every window.
        if ((orientation == Constants.ORIENTATION_LANDSCAPE)||(orientation == Constants.ORIENTATION_LANDSCAPE_RIGHT))
        {
            Menu.transform.SetParent(LandscapeMenu.transform);
            Fon.transform.SetParent(LandscapeFon.transform);
            FonRect = LandscapeFon.GetComponent<RectTransform>().rect;
        }
        else
        {
            Menu.transform.SetParent(PortretMenu.transform);
            Fon.transform.SetParent(PortretFon.transform);
            FonRect = PortretFon.GetComponent<RectTransform>().rect;
        }
        GP.Device_Orientation = orientation;

        // Prefabs must be switched before the window is rebuilt below, so that ChangeWindow
        // instantiates the version for the new orientation.
        SetUIPrefabs(GP.Device, GP.Device_Orientation);

        //Изменяем размер и положение активного окна
        switch (ActiveWindow)
        {
            // Data windows first save their state, then get rebuilt. Because ChangeWindow is
            // called with the same id, it skips the read-and-validate step, and the new instance
            // can restore the saved state.
            case Constants.SETTINGS_WINDOW:
                Window.GetComponent<ParametersScript>().SaveState();
                ReloadWindow = true;
                ChangeWindow(ActiveWindow);
                break;
            case Constants.PARTS_WINDOW:
                Window.GetComponent<PartsWindowScript>().SaveState();
                ReloadWindow = true;
                ChangeWindow(ActiveWindow);
                break;
            case Constants.SNIPS_WINDOW:
                Window.GetComponent<SnipsWindowScript>().SaveState();
                ReloadWindow = true;
                ChangeWindow(ActiveWindow);
                break;
            case Constants.EDGING_WINDOW:
                Window.GetComponent<EdgingWindowScript>().SaveState();
                ReloadWindow = true;
                ChangeWindow(ActiveWindow);
                break;
            // No window has been shown yet, so there is nothing to rebuild.
            case 0:
                break;
            case Constants.START_DIALOG:
                // The start dialog is kept and only stretched to the new background size. For
                // example, FonRect 1920x1080 makes it 1920 wide and 1080 high, anchored top-left.
                Window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, FonRect.width);
                Window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, FonRect.height);
                break;
            default:
                // Every other window is destroyed and instantiated again from the new prefab,
                // without saving any state first.
                ChangeWindow(ActiveWindow);
                break;
        }
    }

    // Выбор ориентации
    public void Orientation_Change()
    {
        Debug.Log("orient change");
        bool isPortrait = true;
        // Each call steps one position through the cycle portrait, landscape left, portrait upside
        // down, landscape right, and back to portrait. The cycle is applied both to GP and to
        // Screen.orientation.
        switch (GP.Device_Orientation)
        {
            case Constants.ORIENTATION_PORTRAIT:
                GP.Device_Orientation = Constants.ORIENTATION_LANDSCAPE;
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                isPortrait = false;                
                break;
            case Constants.ORIENTATION_LANDSCAPE:
                GP.Device_Orientation = Constants.ORIENTATION_PORTRAIT_DOWN;
                Screen.orientation = ScreenOrientation.PortraitUpsideDown;
                isPortrait = true;
                break;
            case Constants.ORIENTATION_PORTRAIT_DOWN:
                GP.Device_Orientation = Constants.ORIENTATION_LANDSCAPE_RIGHT;
                Screen.orientation = ScreenOrientation.LandscapeRight;
                isPortrait = false;                
                break;
            case Constants.ORIENTATION_LANDSCAPE_RIGHT:
                GP.Device_Orientation = Constants.ORIENTATION_PORTRAIT;
                Screen.orientation = ScreenOrientation.Portrait;
                isPortrait = true;
                break;
        }
        // The window is rebuilt here first, so the Find calls below reach the panels of the new
        // settings instance.
        Set_UI_To_Screen(GP.Device_Orientation);        
        // isPortrait is true for the two portrait codes; tablet parameters panels are shown at full
        // scale there and at 0.8 in landscape.
        switch (ActiveWindow)
        {            
            case Constants.SETTINGS_WINDOW:
                if (GP.Device == Constants.DEVICE_PAD)
                {
                    if (isPortrait)
                    {
                        Vector3 Localscale = new Vector3(1f, 1f, 1f);
                        GameObject.Find("CutParPanel").transform.localScale = Localscale;
                        GameObject.Find("OrderPanel").transform.localScale = Localscale;
                    }
                    else
                    {
                        Vector3 Localscale = new Vector3(0.8f, 0.8f, 1f);
                        GameObject.Find("CutParPanel").transform.localScale = Localscale;
                        GameObject.Find("OrderPanel").transform.localScale = Localscale;
                    }
                }
                break;
        }
        SetUIPrefabs(GP.Device, GP.Device_Orientation);
    }

    // Выбор префабов для одного из устройств
    public void SetUIPrefabs(int Device, int Orientation)
    {
        Debug.Log("Set UI Prefabs");
        // A device code other than phone or tablet changes nothing. An orientation outside the
        // four codes keeps the orientation-dependent prefabs from the last call.
        switch (Device)
        {
            case Constants.DEVICE_SMART:
                Active_Parameters = Parameters_SMART;
                Active_Sheets = Sheets_SMART;
                Active_Snips = Snips_SMART;
                Active_Cut = Cut_SMART;
                Active_LNG = LNG_SMART;
                Active_Units = Units_SMART;
                Active_Device = Device_SMART;
                Active_Exit = Exit_SMART;
                Active_PRO = GetPRO_SMART;
                Active_WarningWindow = Warning_SMART;
                Active_DelWindow = Del_SMART;
                Active_SelectWindow = Select_SMART;
                Active_Parts = Parts_SMART;
                Active_NewFolder = NewFolder_SMART;
                Active_KeybPrefab = KeyBoard_SMART;

                // On phones, six windows depend on orientation: menu, file dialog, PDF, edging,
                // editor and results.
                switch (Orientation)
                {
                    case Constants.ORIENTATION_LANDSCAPE:
                        Active_Menu = FileMenu_SMART_LAND;
                        Active_NFD = FileDialog_SMART_LAND;
                        Active_PDF = PDF_SMART_LAND;
                        Active_Edging = Edging_SMART_LAND;
                        Active_Editor = Editor_SMART_LAND;
                        Active_Results = Results_SMART_LAND;
                        break;
                    case Constants.ORIENTATION_LANDSCAPE_RIGHT:
                        Active_Menu = FileMenu_SMART_LAND;
                        Active_NFD = FileDialog_SMART_LAND;
                        Active_PDF = PDF_SMART_LAND;
                        Active_Edging = Edging_SMART_LAND;
                        Active_Editor = Editor_SMART_LAND;
                        Active_Results = Results_SMART_LAND;
                        break;
                    case Constants.ORIENTATION_PORTRAIT:
                        Active_Menu = FileMenu_SMART_PORT;
                        Active_NFD = FileDialog_SMART_PORT;
                        Active_PDF = PDF_SMART_PORT;
                        Active_Edging = Edging_SMART_PORT;
                        Active_Editor = Editor_SMART_PORT;
                        Active_Results = Results_SMART_PORT;
                        break;
                    case Constants.ORIENTATION_PORTRAIT_DOWN:
                        Active_Menu = FileMenu_SMART_PORT;
                        Active_NFD = FileDialog_SMART_PORT;
                        Active_PDF = PDF_SMART_PORT;
                        Active_Edging = Edging_SMART_PORT;
                        Active_Editor = Editor_SMART_PORT;
                        Active_Results = Results_SMART_PORT;
                        break;
                }
                break;

            case Constants.DEVICE_PAD:
                // On tablets, the file menu, file dialog, PDF and results windows are the same in
                // both orientations.
                Active_Menu = FileMenu_PAD;
                Active_NFD = FileDialog_PAD;
                Active_PDF = PDF_PAD;
                Active_Parameters = Parameters_PAD;
                Active_Sheets = Sheets_PAD;
                Active_Snips = Snips_PAD;
                Active_Results = Results_PAD;
                Active_Cut = Cut_PAD;
                Active_LNG = LNG_PAD;
                Active_Units = Units_PAD;
                Active_Device = Device_PAD;
                Active_NewFolder = NewFolder_PAD;
                Active_Exit = Exit_PAD;
                Active_PRO = GetPRO_PAD;
                Active_WarningWindow = Warning_PAD;
                Active_DelWindow = Del_PAD;
                Active_SelectWindow = Select_PAD;
                Active_KeybPrefab = KeyBoard_PAD;
                // Only parts, edging and editor differ between tablet portrait and landscape.
                switch (Orientation)
                {
                    case Constants.ORIENTATION_LANDSCAPE:
                        Active_Edging = Edging_PAD_LAND;
                        Active_Editor = Editor_PAD_LAND;
                        Active_Parts = Parts_PAD_LAND;
                        break;
                    case Constants.ORIENTATION_LANDSCAPE_RIGHT:
                        Active_Edging = Edging_PAD_LAND;
                        Active_Editor = Editor_PAD_LAND;
                        Active_Parts = Parts_PAD_LAND;
                        break;
                    case Constants.ORIENTATION_PORTRAIT:
                        Active_Edging = Edging_PAD_PORT;
                        Active_Editor = Editor_PAD_PORT;
                        Active_Parts = Parts_PAD_PORT;
                        break;
                    case Constants.ORIENTATION_PORTRAIT_DOWN:
                        Active_Edging = Edging_PAD_PORT;
                        Active_Editor = Editor_PAD_PORT;
                        Active_Parts = Parts_PAD_PORT;
                        break;
                }
                break;
        }   
    }

    public void OffSelected()
    {
        // Unmarks the selected text: stops its BlinkScript, restores centered alignment and,
        // outside the settings window, whitens the grandparent cell that OnSelected tinted.
        if (SelectedEditText!=null)
        {
            SelectedEditText.GetComponentInChildren<BlinkScript>().selected = false;
            if (ActiveWindow!=Constants.SETTINGS_WINDOW)
            {
                SelectedEditText.transform.parent.transform.parent.GetComponent<Image>().color = Color.white;
            }
            SelectedEditText.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            // The parts table is redrawn only if the text changed while selected. For example, if
            // "100" was edited to "120", the table is redrawn; if it is still "100", it is not.
            if (!SelectedEditText.GetComponent<Text>().text.Equals(SelectedOldText))
            {
                if (ActiveWindow==Constants.PARTS_WINDOW)
                {
                    Window.GetComponent<PartsWindowScript>().PartsTableDraw();
                }
            }
            SelectedEditText = null;
        }
        if (SelectedInputField!=null)
        {
            // An input field is deactivated and its parent background is reset to white.
            SelectedInputField.GetComponent<InputField>().DeactivateInputField();
            SelectedInputField.transform.parent.GetComponent<Image>().color = Color.white;
            SelectedInputField = null;
        }
        if (SelectedCheckBox!=null)
        {
            // The checkbox's first child Image, from GetComponentInChildren, is reset to white.
            SelectedCheckBox.GetComponentInChildren<Image>().color = Color.white;
            SelectedCheckBox = null;
        }
    }

    public void OnSelected(string name)
    {
        // Any earlier selection is released first, so at most one element stays marked.
        if ((SelectedEditText!=null)||(SelectedInputField!=null)||(SelectedCheckBox!=null))
        {
            OffSelected();
        }
        // The element is looked up by name among active objects. It is tinted only in the parts
        // and snips windows, then marked as blinking, right-aligned, and its current text is
        // stored for OffSelected.
        SelectedEditText = GameObject.Find(name);
        if (SelectedEditText!=null)
        {
            if ((ActiveWindow==Constants.PARTS_WINDOW)||(ActiveWindow==Constants.SNIPS_WINDOW))
            {
                SelectedEditText.transform.parent.transform.parent.GetComponent<Image>().color = hColor;
            }
        }
        SelectedEditText.GetComponentInChildren<BlinkScript>().selected = true;
        SelectedEditText.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
        SelectedOldText = SelectedEditText.GetComponent<Text>().text;
    }

    public GameObject GetSelected()
    {
        GameObject selected=null;
        // Returns the selected text first, then the input field, then the checkbox, or null if
        // none is set.
        if (SelectedEditText!=null)
        {
            selected = SelectedEditText;
        } else
        {
            if (SelectedInputField != null)
            {
                selected = SelectedInputField;
            } else
            {
                if (SelectedCheckBox!=null)
                {
                    selected = SelectedCheckBox;
                }
            }
        }
        return selected;
    }

    public void OnOffMenu(bool on)
    {
        // Changes only the seven window toggles. SaveButton and RotateButton are not touched.
        CheckMenu.interactable=on;
        CheckParameters.interactable= on;
        CheckParts.interactable= on;
        CheckSnips.interactable= on;
        CheckEdging.interactable= on;
        CheckResult.interactable= on;
        CheckEdit.interactable= on;
    }

    // Клик по кнопке(только вызов окна, без сохранения состояния)
    public void CheckToggle(int window)
    {
        // A window opens only when its own toggle is on. A call for a toggle that is off, or for
        // an id not in the list, does nothing, so toggles turning off never open a window.
        if ((window == Constants.FILE_MENU) && (CheckMenu.isOn))
        {
            ChangeWindow(window);           
        }
        else
        {
            if ((window == Constants.SETTINGS_WINDOW) && (CheckParameters.isOn))
            {
                ChangeWindow(window);                
            }
            else
            {
                if ((window == Constants.PARTS_WINDOW) && (CheckParts.isOn))
                {
                    ChangeWindow(window);
                }
                else
                {
                    if ((window == Constants.SNIPS_WINDOW) && (CheckSnips.isOn))
                    {
                        ChangeWindow(window);
                    }
                    else
                    {
                        if ((window == Constants.EDGING_WINDOW) && (CheckEdging.isOn))
                        {
                            ChangeWindow(window);
                        }
                        else
                        {
                            if ((window == Constants.RESULT_WINDOW) && (CheckResult.isOn))
                            {
                                ChangeWindow(window);
                            }
                            else
                            {
                                if ((window == Constants.EDIT_WINDOW) && (CheckEdit.isOn))
                                {
                                    ChangeWindow(window);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // Вызов окна по кнопке (Закрытие старого и вызов нового)
    public void ChangeWindow(int window)
    {
        Debug.Log("old window = "+ActiveWindow+ " new window = "+window+ " LastWindow = " + LastWindow);
        // Leaving a data window for a different one first asks its script to read and validate the
        // input. Calling with the current id skips this step, which is how Set_UI_To_Screen
        // rebuilds a window without a read.
        if (window != ActiveWindow)
        {
            switch (ActiveWindow)
            {
                case Constants.SETTINGS_WINDOW:
                    if (!Window.GetComponent<ParametersScript>().ReadParameters())
                    {
                        OldWindowIsClosed = false;
                    };
                    break;
                case Constants.PARTS_WINDOW:
                    if (!Window.GetComponent<PartsWindowScript>().ReadParts())
                    {
                        OldWindowIsClosed = false;
                    };
                    break;
                case Constants.SNIPS_WINDOW:
                    if (!Window.GetComponent<SnipsWindowScript>().ReadSnips())
                    {
                        OldWindowIsClosed = false;
                    };
                    break;
                case Constants.EDGING_WINDOW:
                    // Edging input is read without a result, so leaving the edging window always
                    // proceeds.
                    Window.GetComponent<EdgingWindowScript>().ReadEdgesAndSlots();                
                    break;
            }
        }

        // On a failed read, this whole branch is skipped: the old window stays, ActiveWindow does
        // not change, and the else branch re-checks the old toggle.
        if (OldWindowIsClosed)
        {
            // A rebuild after a turn leaves the toggles as they were; a normal switch re-enables
            // them. The cases below may disable them again for dialogs.
            if (!ReloadWindow)
            {
                OnOffMenu(true);
            }
            // DestroyImmediate removes the old window at once, before the new one is created.
            GameObject.DestroyImmediate(Window);
            // LastWindow is updated only on a real switch, so rebuilding the current window keeps
            // the earlier history.
            if (window != ActiveWindow)
            {
                LastWindow = ActiveWindow;
            }
            ActiveWindow = window;
            // Forces a full garbage collection after every window swap, including rebuilds after a
            // turn.
            System.GC.Collect();
            // The banner is hidden on the file menu and shown on every other window. The flag
            // check avoids repeating a show or hide that already happened.
            if (window==Constants.FILE_MENU)
            {
                if (ADS.ADS_is_Show==true)
                {
                    ADS.Hide_Banner();
                }
            }
            else
            {
                if (ADS.ADS_is_Show==false)
                {
                    ADS.Show_Banner();
                }
            }

            // Dialog windows such as PDF export, language, units, device, exit and sheet change
            // disable the menu toggles. Editor and cut re-enable them. The remaining windows keep
            // the state set above.
            switch (window)
            {
                case Constants.GDPR_DIALOG:
                    Window = Instantiate(GDPRPrefab);
                    break;
                case Constants.FILE_MENU:
                    Window = Instantiate(Active_Menu);
                    break;
                case Constants.SETTINGS_WINDOW:
                    Window = Instantiate(Active_Parameters);
                    // On tablets the parameters panels are shown at 80% scale in landscape and at
                    // full size in portrait, as Orientation_Change sets them.
                    if ((GP.Device == Constants.DEVICE_PAD) && ((GP.Device_Orientation == Constants.ORIENTATION_LANDSCAPE) || (GP.Device_Orientation == Constants.ORIENTATION_LANDSCAPE_RIGHT)))
                    {
                        Vector3 Localscale = new Vector3(0.8f, 0.8f, 1f);
                        GameObject.Find("CutParPanel").transform.localScale = Localscale;
                        GameObject.Find("OrderPanel").transform.localScale = Localscale;                      
                    }
                    break;
                case Constants.PARTS_WINDOW:
                    Window = Instantiate(Active_Parts);
                    break;
                case Constants.SNIPS_WINDOW:
                    Window = Instantiate(Active_Snips);
                    break;
                case Constants.EDGING_WINDOW:
                    Window = Instantiate(Active_Edging);
                    break;
                case Constants.RESULT_WINDOW:
                    Window = Instantiate(Active_Results);
                    break;
                case Constants.EDIT_WINDOW:
                    Window = Instantiate(Active_Editor);
                    OnOffMenu(true);
                    break;
                case Constants.CUT_WINDOW:
                    Window = Instantiate(Active_Cut);
                    OnOffMenu(true);
                    break;
                case Constants.NEW_FILE_DIALOG:
                    // New, open and save-as share one dialog prefab. Only the id stored in
                    // ActiveWindow differs between them.
                    Window = Instantiate(Active_NFD);
                    break;
                case Constants.OPEN_FILE_DIALOG:
                    Window = Instantiate(Active_NFD);
                    break;
                case Constants.SAVE_AS_FILE_DIALOG:
                    Window = Instantiate(Active_NFD);
                    break;
                case Constants.EXPORT_PDF_DIALOG:
                    Window = Instantiate(Active_PDF);
                    OnOffMenu(false);
                    break;
                case Constants.LNG_DIALOG:
                    Window = Instantiate(Active_LNG);
                    OnOffMenu(false);
                    break;
                case Constants.START_DIALOG:
                    Window = Instantiate(StartWindow);
                    OnOffMenu(false);
                    break;
                case Constants.PRO_WINDOW:
                    Window = Instantiate(Active_PRO);
                    OnOffMenu(false);
                    break;
                case Constants.EXIT_DIALOG:
                    Window = Instantiate(Active_Exit);
                    OnOffMenu(false);
                    break;
                case Constants.UNITS_DIALOG:
                    Window = Instantiate(Active_Units);
                    OnOffMenu(false);
                    break;
                case Constants.DEVICE_DIALOG:
                    Window = Instantiate(Active_Device);
                    OnOffMenu(false);
                    break;
                case Constants.CHANGE_SHEET_WINDOW:
                    Window = Instantiate(Active_Sheets);
                    OnOffMenu(false);
                    break;
                case Constants.FROM_ME_WINDOW:
                    Window = Instantiate(Active_FromMe);
                    OnOffMenu(false);
                    break;
            }
            // After DestroyImmediate, Unity's == treats Window as null. So an id with no case
            // above leaves nothing to parent or size here.
            if (Window != null)
            {
                // worldPositionStays false keeps the prefab's local layout. The two inset calls
                // then stretch the window from the top-left corner to FonRect's width and height.
                Window.transform.SetParent(Fon.transform, false);
                Window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, FonRect.width);
                Window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, FonRect.height);
            }
        } else
        {
            // The switch was refused, so the toggle of the window that stays open is switched back
            // on. Otherwise the menu would show a different window as selected.
            switch (ActiveWindow)
            {                
                case Constants.SETTINGS_WINDOW:
                    CheckParameters.isOn = true;
                    break;
                case Constants.PARTS_WINDOW:
                    CheckParts.isOn = true;
                    break;
                case Constants.SNIPS_WINDOW:
                    CheckSnips.isOn = true;
                    break;
            }
        }
        // Always re-armed here, so a failed read blocks only this one call.
        OldWindowIsClosed = true;
    }

    public void ShowWindow(int window)
    {
        // For the menu, settings and parts windows, the work goes through their toggle. Switching
        // the toggle off and then on makes it report a change even when it is already on, so its
        // listener runs again. Other ids go straight to ChangeWindow.
        switch (window)
        {
            case Constants.FILE_MENU:
                if (CheckMenu.isOn)
                {
                    CheckMenu.isOn=false;
                    CheckMenu.isOn = true;
                } else
                {
                    CheckMenu.isOn = true;
                }
                break;
            case Constants.SETTINGS_WINDOW:
                if (CheckParameters.isOn)
                {
                    CheckParameters.isOn=false;
                    CheckParameters.isOn = true;
                }
                else
                {
                    CheckParameters.isOn = true;
                }
                break;
            case Constants.PARTS_WINDOW:
                if (CheckParts.isOn)
                {
                    CheckParts.isOn=false;
                    CheckParts.isOn = true;
                }
                else
                {
                    CheckParts.isOn = true;
                }
                break;
            default:
                // The menu toggle is cleared so that turning it on later opens the file menu.
                CheckMenu.isOn = false;
                ChangeWindow(window);
                break;
        }
    }

    // Кнопка сохранения файла
    public void ClickSaveButton()
    {        
        // The open data window must read and validate its input before saving. OK stays true for
        // every other window, and also for edging, whose read returns no result.
        bool OK = true;
        switch (ActiveWindow)
        {
            case Constants.SETTINGS_WINDOW:
                OK = Window.GetComponent<ParametersScript>().ReadParameters();                
                break;
            case Constants.PARTS_WINDOW:
                OK = Window.GetComponent<PartsWindowScript>().ReadParts();                
                break;
            case Constants.SNIPS_WINDOW:
                OK = Window.GetComponent<SnipsWindowScript>().ReadSnips();
                break;
            case Constants.EDGING_WINDOW:
                Window.GetComponent<EdgingWindowScript>().ReadEdgesAndSlots();
                break;
        }
        if (OK)
        {
            // With a file name set, the file is saved to ActivePath combined with ActiveFile. With
            // a null or empty name, the save-as dialog opens instead.
            if (GP.ActiveFile != null && GP.ActiveFile != string.Empty)
            {
                gameObject.GetComponent<IOScript>().SaveFile(Path.Combine(GP.ActivePath, GP.ActiveFile));
            }
            else
            {
                gameObject.GetComponent<WindowsManager>().ChangeWindow(Constants.SAVE_AS_FILE_DIALOG);
            }
        }
    }

    private void Update()
    {
        // Only inside the editor, releasing PageDown writes a screenshot to a fixed file.
        if ((Application.isEditor) && (Input.GetKeyUp(KeyCode.PageDown)))
        {
            ScreenCapture.CaptureScreenshot("C:\\scrn.png");
        }
        // A change in screen height means the screen was turned. The layout is switched only when
        // the new aspect disagrees with the stored orientation. For example, going from 1080x1920
        // to 1920x1080 while portrait is stored switches to landscape.
        if (Screen.height != updateHeight)
        {
            Debug.Log("<>");            
            if (Screen.height <= Screen.width)
            {
                if ((GP.Device_Orientation == Constants.ORIENTATION_PORTRAIT) || (GP.Device_Orientation == Constants.ORIENTATION_PORTRAIT_DOWN))
                {
                    
                    // Turning by the sensor always maps to the plain landscape code. A portrait
                    // upside-down device therefore becomes ORIENTATION_LANDSCAPE, not
                    // LANDSCAPE_RIGHT.
                    Set_UI_To_Screen(Constants.ORIENTATION_LANDSCAPE);
                }
            }
            else
            {
                if (Screen.height > Screen.width)
                {
                    if ((GP.Device_Orientation == Constants.ORIENTATION_LANDSCAPE) || (GP.Device_Orientation == Constants.ORIENTATION_LANDSCAPE_RIGHT))
                    {
                        // Likewise, either landscape code becomes plain ORIENTATION_PORTRAIT when
                        // the height exceeds the width.
                        Set_UI_To_Screen(Constants.ORIENTATION_PORTRAIT);
                    }
                }
            }
            Debug.Log("update height");
            // Stored even when no switch happened, so the same height does not trigger the check
            // again.
            updateHeight = Screen.height;
        }
    }


    private void FixedUpdate()
    {
  
    }

    // Идентификаторы окон
    public enum Win { PARTS = Constants.PARTS_WINDOW, SAVE_AS = Constants.SAVE_AS_FILE_DIALOG, POST_ORDER = Constants.EXPORT_PDF_DIALOG, START = Constants.START_DIALOG }

    /// <summary>
    /// Constant aliases for three window ids from Constants, for use where an int id is passed to
    /// ChangeWindow or ShowWindow.
    /// </summary>
    public static class WindowType
    {
        public const int PARTS = Constants.PARTS_WINDOW;
        public const int SNIPS = Constants.SNIPS_WINDOW;
        public const int PDFDIALOG = Constants.EXPORT_PDF_DIALOG;
    }
}
