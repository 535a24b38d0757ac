/*
 * Runs the first-launch setup dialog. Start fetches the GlobalParameters and WindowsManager
 * components from the "GI" object, sets the device toggles from the stored device, renames its own
 * object "Start_Window" and fills the labels from the GP.Lng string table. The language and units
 * buttons create child dialogs stretched over WM.Fon, and the units dialog calls Localization
 * again after a change. StartClick applies the UI prefabs for the chosen device, seeds default
 * sheets and cutting parameters on first run, then switches on "CheckBoxMenu". Start must run
 * first, since GP and WM stay null until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartWindowScript : MonoBehaviour {
	[SerializeField]
	private Text Header;
	[SerializeField]
	private Text SDevice, Smart, Tab;
    [SerializeField]
    private Text LngTitle, LngText, UnitsTitle, UnitsText, LngButText, UButText, ThanksText, StartButtonText;
    [SerializeField]
    private Toggle SmartToggle, TabToggle;
    [SerializeField]
    private GameObject LNG_Window, Country_Window, Units_Window;
    GlobalParameters GP;
    WindowsManager WM;

    void Start()
    {
        // GameObject.Find returns null when no active object has that name, so GetComponent here
        // would then throw NullReferenceException.
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        // Any value other than DEVICE_SMART, including an unset one, falls through to the tablet
        // toggle.
        switch (GP.Device)
        {
            case Constants.DEVICE_SMART:
                SmartToggle.isOn = true;
                break;
            case Constants.DEVICE_PAD:
                TabToggle.isOn = true;
                break;
            default:
                TabToggle.isOn = true;
                break;
        }
        Debug.Log("Start Window Start");
        // UnitsScript.Change finds this object by this exact name to refresh its labels, so the
        // two names must match.
        this.gameObject.name = "Start_Window";
        // Runs after the lookups above because every label reads GP.
        Localization();
    }

    /// <summary>
    /// Public so the units dialog can call it again after GP.ChangeUnits. It only reads GP, so
    /// repeated calls just overwrite the same labels.
    /// </summary>
    public void Localization()
    {
        Header.text = string.Empty;
        Smart.text = GP.Lng[101];
        Tab.text = GP.Lng[102];
        SDevice.text = GP.Lng[52];
        LngTitle.text = GP.Lng[47] + ":";
        LngText.text = GP.Lng[0];
        UnitsTitle.text = GP.Lng[48] + ":";
        // A Units value outside the three constants leaves UnitsText with its previous text.
        switch (GP.order.parameters.Units)
        {
            case Constants.UNITS_MM:
                UnitsText.text = GP.Lng[86];
                break;
            case Constants.UNITS_DECIMAL_INCHES:
                UnitsText.text = GP.Lng[87];
                break;
            case Constants.UNITS_IMPERIAL_INCHES:
                UnitsText.text = GP.Lng[88];
                break;
        }
        LngButText.text = GP.Lng[25];
        UButText.text = GP.Lng[25];
        ThanksText.text = GP.Lng[104];
        // The product name is added after the localized word and is not itself translated.
        StartButtonText.text = GP.Lng[26] + " SketchCut PRO";
    }

	/// <summary>
	/// Called from either toggle's change event. SmartToggle is checked first, so the phone device
	/// wins if both are on, and GP.Device keeps its old value if neither is.
	/// </summary>
	public void ClickToggle()
	{
		if(SmartToggle.isOn)
		{
			GP.Device = Constants.DEVICE_SMART;
		}else
		if(TabToggle.isOn)
		{
			GP.Device = Constants.DEVICE_PAD;
		}

	}
    /// <summary>
    /// Выбор языка
    /// </summary>
    public void LNGClick()
    {
        // worldPositionStays false puts the window in the parent's local space. The two inset
        // calls then pin it to Fon's left and top edges at zero inset with FonRect's full width
        // and height, so it covers the background.
        GameObject our_window = Instantiate(LNG_Window);
        our_window.transform.SetParent(WM.Fon.transform, false);
        our_window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, WM.FonRect.width);
        our_window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, WM.FonRect.height);
    }
    /// <summary>
    /// Выбор страны
    /// </summary>
    public void CountryClick()
    {
    }
    /// <summary>
    /// Выбор единиц измерения
    /// </summary>
    public void UnitsClick()
    {
        // Placed the same way as the language window. When opened from here, UnitsScript.Change
        // and Cancel destroy it rather than switching windows.
        GameObject our_window = Instantiate(Units_Window);
        our_window.transform.SetParent(WM.Fon.transform, false);
        our_window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, WM.FonRect.width);
        our_window.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, WM.FonRect.height);
    }
    /// <summary>
    /// Запуск
    /// </summary>
    public void StartClick()
    {
        // The device comes from the toggles of this dialog, and the orientation is whatever GP
        // already holds.
        WM.SetUIPrefabs(GP.Device, GP.Device_Orientation);
        if (GP.firstRun)
            SetStartParameters();
        // GameObject.Find skips inactive objects, so "CheckBoxMenu" must be active when Start is
        // pressed.
        GameObject.Find("CheckBoxMenu").GetComponent<Toggle>().isOn = true;
    }
    /// <summary>
    /// Fills GP.Sheets with stock sizes for the current units and sets the blade, padding, default
    /// sheet, slot and edging values. Numeric fields stay in millimetres, and the paired underscore
    /// strings hold the text shown to the user.
    /// </summary>
    private void SetStartParameters()
    {
        // Clearing first stops repeated calls from duplicating the list.
        GP.Sheets.Clear();
        Sheet sh;
        // Any Units value other than millimetres takes the inch branch.
        if (GP.order.parameters.Units == Constants.UNITS_MM)
        {
            sh = new Sheet();
            sh._length = "2440"; sh._width = "1830";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "2620"; sh._width = "1830";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "2750"; sh._width = "1830";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "2750"; sh._width = "1750";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "2800"; sh._width = "2070";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "2800"; sh._width = "1220";
            GP.Sheets.Add(sh);
            // In millimetres the string and integer forms match directly, e.g. _Blade "4" and
            // Blade 4.
            GP.order.parameters._Blade = "4"; GP.order.parameters.Blade = 4;
            GP.order.parameters._Padding = "10"; GP.order.parameters.Padding = 10;
            // The default sheet, 2750 x 1830, is the third entry of the list above.
            GP.order.parameters.ListLength_mm = 2750;
            GP.order.parameters.ListWidth_mm = 1830;
            GP.order.parameters._ListLength = "2750";
            GP.order.parameters._ListWidth = "1830";
            GP.order.parameters.Slot_Deep = "8";
            GP.order.parameters.Slot_Offset = "15";
            GP.order.parameters.Slot_Width = "4";
            GP.order.parameters.Edging1 = "2";
            GP.order.parameters.Edging2 = "0.4";
        }else
        {
            sh = new Sheet();
            // Inch sizes keep the inch mark inside the string.
            sh._length = "49\""; sh._width = "97\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "49\""; sh._width = "109\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "49\""; sh._width = "121\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "61\""; sh._width = "97\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "61\""; sh._width = "109\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "61\""; sh._width = "121\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "61\""; sh._width = "145\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "61\""; sh._width = "193\"";
            GP.Sheets.Add(sh);
            sh = new Sheet();
            sh._length = "72\""; sh._width = "109\"";
            GP.Sheets.Add(sh);

            // A Units value that is neither inch constant gets the inch sheets but none of the
            // parameters below.
            if (GP.order.parameters.Units == Constants.UNITS_IMPERIAL_INCHES)
            {
                // Each inch string goes through MyUtils.ConvertSize to millimetres and then
                // int.Parse, which throws FormatException on any non-integer text such as a
                // decimal.
                GP.order.parameters._Blade = "1/8\""; GP.order.parameters.Blade = int.Parse(MyUtils.ConvertSize(GP.order.parameters._Blade, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                GP.order.parameters._Padding = "1/2\""; GP.order.parameters.Padding = int.Parse(MyUtils.ConvertSize(GP.order.parameters._Padding, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                GP.order.parameters.Slot_Deep = "1/4\"";
                GP.order.parameters.Slot_Offset = "1/2\"";
                GP.order.parameters.Slot_Width = "1/8\"";
                GP.order.parameters._ListLength = "72\""; GP.order.parameters.ListLength_mm = int.Parse(MyUtils.ConvertSize(GP.order.parameters._ListLength, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                GP.order.parameters._ListWidth = "109\""; GP.order.parameters.ListWidth_mm = int.Parse(MyUtils.ConvertSize(GP.order.parameters._ListWidth, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                // Edging values stay as millimetre text even in inch modes.
                GP.order.parameters.Edging1 = "2 mm";
                GP.order.parameters.Edging2 = "0.5 mm";
            }else if(GP.order.parameters.Units == Constants.UNITS_DECIMAL_INCHES)
            {
                // Uses decimal strings in place of the fractions above. The default sheet is again
                // 72 x 109 inches.
                GP.order.parameters._Blade = "0.15\""; GP.order.parameters.Blade = int.Parse(MyUtils.ConvertSize(GP.order.parameters._Blade, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                GP.order.parameters._Padding = "0.4\""; GP.order.parameters.Padding = int.Parse(MyUtils.ConvertSize(GP.order.parameters._Padding, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                GP.order.parameters.Slot_Deep = "0.3\"";
                GP.order.parameters.Slot_Offset = "0.4\"";
                GP.order.parameters.Slot_Width = "0.15\"";
                GP.order.parameters._ListLength = "72\""; GP.order.parameters.ListLength_mm = int.Parse(MyUtils.ConvertSize(GP.order.parameters._ListLength, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                GP.order.parameters._ListWidth = "109\""; GP.order.parameters.ListWidth_mm = int.Parse(MyUtils.ConvertSize(GP.order.parameters._ListWidth, Constants.UNITS_IMPERIAL_INCHES, Constants.UNITS_MM));
                GP.order.parameters.Edging1 = "2 mm";
                GP.order.parameters.Edging2 = "0.5 mm";
            }
        }
    }
}
