/*
 * Edits the text of the field that WindowsManager reports as selected, one key at a time, and
 * shows or hides an on-screen keypad panel. KeyDown takes a key string ("0" to "9", "back", "ok",
 * "dot", "slash") and reads the field's current text. It rebuilds that text by rules chosen from
 * the order's units and the first letter of the field's name, then writes the text back. Update
 * turns physical key releases into the same digit and back strings, and passes Tab, arrows and
 * space to the script of whichever window WindowsManager reports as active. Showing and hiding the
 * panel record the state in GlobalParameters.KeyboardON, and Start reads that flag to keep a
 * closed keypad closed. The component sits on two objects: the one named "GI", which only looks up
 * its siblings, and the keypad itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps no text of its own between key presses: every KeyDown starts again from what the selected
/// field displays, so the field is the only lasting state of an edit.
/// </summary>
public class KeyboardScript : MonoBehaviour
{
    //--- Переменные -----
    private GlobalParameters GP;

    //--- Объекты ---

    [SerializeField] private Button K1;
    [SerializeField] private Button K2;
    [SerializeField] private Button K3;
    [SerializeField] private Button K4;
    [SerializeField] private Button K5;
    [SerializeField] private Button K6;
    [SerializeField] private Button K7;
    [SerializeField] private Button K8;
    [SerializeField] private Button K9;
    [SerializeField] private Button K0;
    /// <summary>
    /// Start disables this button for millimetres; for imperial inches it is relabelled "_", and
    /// KeyDown treats its "dot" key as the space between the whole part and the fraction.
    /// </summary>
    [SerializeField] private Button Kdot;
    /// <summary>
    /// Enabled by Start only for imperial inches, where KeyDown uses "slash" to start the fraction
    /// part.
    /// </summary>
    [SerializeField] private Button Kslash;
    /// <summary>
    /// Start sets the label of its child Text from GP.Lng[28].
    /// </summary>
    [SerializeField] private Button Knext;
    [SerializeField] private Button Kback;
    [SerializeField] private Button KEnter;
    /// <summary>
    /// Panel that is hidden by setting its RectTransform sizeDelta to zero and shown again by
    /// restoring FullSize; it is never deactivated.
    /// </summary>
    [SerializeField] private GameObject Keyb;
    /// <summary>
    /// showSprite goes on ShowCloseImage while the panel is collapsed, and closeSprite while it is
    /// open.
    /// </summary>
    [SerializeField] private Sprite showSprite;
    [SerializeField] private Sprite closeSprite;
    [SerializeField] private Text nextText;
    [SerializeField] private Text okText;
    [SerializeField] private Text KdotText;

    [SerializeField] private Image ShowCloseImage;
    /// <summary>
    /// Size that every show writes back into Keyb's sizeDelta, so it has to match the panel's real
    /// layout size or the reopened keypad comes back resized.
    /// </summary>
    public Vector2 FullSize;

    private WindowsManager WM;
    /// <summary>
    /// A working copy only: it is refreshed from the selected field at the start of every KeyDown,
    /// so nothing carries over between keys.
    /// </summary>
    private string value; // значение выделенного EditText
    private bool next; // отвечает за кнопку Next (переключение между тексбоксами)
    /// <summary>
    /// Reset to false at the start of every KeyDown, so it only affects the key press that set it.
    /// </summary>
    private bool ok; // кнопка ОК (калькулятор)
    /// <summary>
    /// Recomputed for every key from the field name's first letter (A, B or P). Only the millimetre
    /// "0" rule reads it, and it lets such a field start with a zero.
    /// </summary>
    private bool zero;  // проверка для параметра измерения: если задан 2-й параметр (размер), то при нажатии на 2 тексбоксе 
                        // вначале подставляется 0. Если по нему сразу кликнуть, первый должен быть оставлен прежним, либо он пуст - ставим 0.

    public bool Show = true;
    public bool KeyBoard_ON = true;

    /// <summary>
    /// Raised by any arrow release in Update and lowered after the single dispatch in the same
    /// frame, so it never carries over into the next frame.
    /// </summary>
    bool arrowDown = false;
    /// <summary>
    /// The value comes from Constants. When several arrows are released in one frame, the last one
    /// checked wins, so down overrides up, right and left.
    /// </summary>
    int arrow = 0; // 1 - влево, 2 - вправо, 3 - вверх, 4 - вниз (с клавиатуры)

    /// <summary>
    /// The object named "GI" also carries this script. That copy only fetches its siblings and
    /// skips all keypad setup, and its Update leaves the keyboard's keys to the keypad.
    /// </summary>
    void Start()
    {
        if (gameObject.name.Equals("GI"))
        {
            GP = gameObject.GetComponent<GlobalParameters>();

            WM = gameObject.GetComponent<WindowsManager>();
        }
        else
        {
            // The keypad copy reaches the shared components through the object named "GI". That
            // object has to exist and be active when Start runs, because GameObject.Find returns
            // null otherwise and GetComponent would then fail.
            GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
            WM = GameObject.Find("GI").GetComponent<WindowsManager>();

            // перемещается в маске
            gameObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
            // Passing false to SetParent above kept the old local values rather than the world
            // position, so this assignment is what actually places the keypad, copying the local
            // position of the "RightBottom" object.
            gameObject.GetComponent<RectTransform>().localPosition = GameObject.Find("RightBottom").GetComponent<RectTransform>().localPosition;
            // After the rename, GameObject.Find can locate this copy as "KeyBoard", and its name
            // still differs from "GI", so Update processes keys here.
            gameObject.name = "KeyBoard";


            Knext.GetComponentInChildren<Text>().text = GP.Lng[28];  // пер

            // согласно типу единиц измерения - блоки
            switch (GP.order.parameters.Units)
            {
                // Millimetres take whole numbers only, so neither dot nor slash can be pressed.
                // Units matching none of the three cases leave both buttons as they were set in
                // the scene.
                case Constants.UNITS_MM: // шт
                    Kdot.interactable = false;
                    Kslash.interactable = false;
                    break;

                // Decimal inches allow a point but no fraction bar.
                case Constants.UNITS_DECIMAL_INCHES: // м 
                    Kdot.interactable = true;
                    Kslash.interactable = false;
                    break;

                // Imperial inches use the dot button as the separator space before the fraction,
                // hence the "_" label, and enable the slash for the fraction bar.
                case Constants.UNITS_IMPERIAL_INCHES: // кг
                    Kdot.interactable = true;
                    KdotText.text = "_";
                    Kslash.interactable = true;
                    break;


            }

            //--- проверка предыдущего закрытия экранной клавы
            if (!GP.KeyboardON)
                CloseKeyb();

        }


    }

    // Закрытие и открытие клавиатуры (только для кнопок 2-ой мобильной версии)
    //--------------------------------------------------------------------------------
    public void ShowClose()
    {

        // Looked up again on every call instead of relying on Start, so the toggle can write
        // GP.KeyboardON even if Start has not run yet on this copy.
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();


        // Hiding collapses the panel and clears GP.KeyboardON; showing restores FullSize and sets
        // the flag, so the stored state follows the last toggle. The OK key in every units branch
        // calls this, so pressing OK while the panel is open collapses it.
        if (Show)
        {
            Keyb.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
            ShowCloseImage.sprite = showSprite;
            GP.KeyboardON = false;
            Show = false;
        }
        else
        {
            Keyb.GetComponent<RectTransform>().sizeDelta = FullSize;
            ShowCloseImage.sprite = closeSprite;
            GP.KeyboardON = true;
            Show = true;
        }
    }
    /// <summary>
    /// Opens the panel only if it is hidden. Unlike ShowClose it leaves GP.KeyboardON untouched, so
    /// the stored flag can differ from what is on screen.
    /// </summary>
    public void ShowKeyb()
    {
        if (!Show)
        {
            Keyb.GetComponent<RectTransform>().sizeDelta = FullSize;
            ShowCloseImage.sprite = closeSprite;
            Show = true;
        }
    }
    /// <summary>
    /// Hides the panel without touching GP.KeyboardON, which lets Start apply the stored closed
    /// state without rewriting it.
    /// </summary>
    public void CloseKeyb()
    {

        Show = false;
        Keyb.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        ShowCloseImage.sprite = showSprite;
        Show = false;
    }

    // Обработка клавиш клавиатуры
    public void KeyDown(string key)
    {
        // Does nothing unless WindowsManager reports a selected object carrying a Text. The text
        // is read from that object, but the letter rules use WM.SelectedEditText's name and the
        // result is written to WM.SelectedEditText. Both must therefore refer to the same field,
        // or the edit lands somewhere other than where it was read.
        if (WM.GetSelected() != null)
        {
            GameObject _Selected = WM.GetSelected();

            if (_Selected.GetComponent<Text>() != null)
            {
                value = _Selected.GetComponent<Text>().text;
                ok = false;
                zero = false;

                // Only the first character of the field's name selects rules. 'A' fields take
                // plain whole numbers with no inch mark, 'B' and 'P' fields get their own imperial
                // rules, and in millimetres A, B and P fields may start with a zero.
                if (WM.SelectedEditText.name[0].Equals('A') || WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                    zero = true; // в большой маске меняем первые 3 значения A, B и P

                // Each units value picks one editor. For any other units value no case matches,
                // and the text is written back unchanged.
                switch (GP.order.parameters.Units)
                {
                    case Constants.UNITS_MM:
                        switch (key)
                        {
                            // Examples: "" in a B field gives "0", "" in a field without A, B or P
                            // stays "", "12" gives "120", "0" stays "0", and a 4-character value
                            // stops growing.
                            case "0":

                                // 0 в первый символ ставим только при параметрах (нулевая строка не влияет)
                                if ((zero && value.Length == 0) || (value.Length != 0 && value.Length < 4 && !value.Equals("0")))
                                    value = value + key;
                                break;

                            // Backspace drops the last character; on an empty field nothing
                            // happens.
                            case "back":
                                if (value.Length != 0)
                                    value = value.Substring(0, value.Length - 1);
                                break;

                            // OK only toggles the panel. ok stays false here, so the unchanged
                            // text is written back.
                            case "ok":
                                ShowClose();
                                break;

                            // A digit replaces a lone "0" ("0" then 7 gives "7") and otherwise is
                            // appended up to 4 characters, which keeps typed millimetre values to
                            // four digits.
                            default:
                                if (value.Equals("0"))
                                    value = key;
                                else if (value.Length < 4)
                                    value = value + key;

                                break;
                        }


                        break;

                    // Decimal inches: fields not starting with 'A' hold up to three whole digits,
                    // an optional point and up to two decimals, followed by an inch mark. 'A'
                    // fields hold up to three digits and no mark.
                    case Constants.UNITS_DECIMAL_INCHES:

                        // The inch mark is stripped first so that the length and point-position
                        // checks below count only digits and the point; the non-A branches add it
                        // back.
                        if (value.IndexOf("\"") != -1) value = value.Remove(value.IndexOf("\""), 1);

                        switch (key)
                        {
                            case "0":
                                // An empty 'A' field accepts a single 0. Once it holds "0",
                                // further zeros leave it as "0", and a full three-digit 'A' field
                                // ignores the key.
                                if (WM.SelectedEditText.name[0].Equals('A') && value.Length == 0)
                                {
                                    value = "0";
                                }
                                else
                                {
                                    if (WM.SelectedEditText.name[0].Equals('A') && value.Equals("0"))
                                    {
                                        value = "0";
                                    }
                                    else if (WM.SelectedEditText.name[0].Equals('A') && value.Length < 3)
                                        value = value + "0";
                                    else if (!WM.SelectedEditText.name[0].Equals('A'))
                                    {
                                        // For non-A fields: empty becomes "0.". Three whole digits
                                        // without a point get a point before the new digit ("123"
                                        // gives "123.0"). Shorter whole parts simply grow. After
                                        // the point at most two decimals are taken ("1.5" gives
                                        // "1.50", and then no more).
                                        if (value.Length == 0)
                                        {
                                            value = "0.";
                                        }
                                        else if (value.Length == 3 && (value.IndexOf(".") == -1))
                                            value = value + "." + key;
                                        else if (value.Length < 3 && value.IndexOf(".") == -1)
                                            value = value + key;
                                        else if (value.IndexOf(".") != -1 && (value.Length - value.IndexOf(".")) < 3)
                                            value = value + key;
                                        // Runs whichever branch above applied, so a refused digit
                                        // still gets the stripped inch mark back.
                                        value = value + "\"";
                                    }
                                }

                                break;

                            case "back":
                                if (value.Length != 0)
                                {
                                    // An 'A' field just drops its last digit.
                                    if (WM.SelectedEditText.name[0].Equals('A') && value.Length != 0)
                                    {
                                        value = value.Substring(0, value.Length - 1);
                                    }
                                    else
                                    {

                                        // 0. _ _
                                        if ((value.Length == 2) && (value[0].Equals('0')) && (value[1].Equals('.')))
                                        {
                                            // The "0." that an empty field gets from the 0 or dot
                                            // key is removed whole, leaving the field empty rather
                                            // than "0".
                                            value = string.Empty;
                                        }
                                        else
                                        {
                                            // A single remaining character empties the field with
                                            // no mark. Otherwise the last character goes and the
                                            // mark is re-added, so 12.5" becomes 12.".
                                            if (value.Length == 1)
                                                value = string.Empty;
                                            else
                                                value = value.Substring(0, value.Length - 1) + "\"";
                                        }
                                    }
                                }
                                break;

                            case "ok":
                                ShowClose();
                                ok = true;
                                break;

                            case "dot":
                                // Non-A fields only. A point is added once ("12" gives 12."), a
                                // second dot press just restores the mark, and an empty field
                                // becomes 0.". On 'A' fields the key does nothing.
                                if (!WM.SelectedEditText.name[0].Equals('A') && (value.Length != 0))
                                {
                                    if (value.IndexOf(".") == -1)
                                        value = value + ".\"";
                                    else
                                        value = value + "\"";
                                }
                                else
                                {
                                    if (!WM.SelectedEditText.name[0].Equals('A'))
                                        value = "0" + ".\"";

                                }
                                break;

                            default:

                                // 'A' fields: the first digit is taken as typed, and later ones
                                // only while the text is under three characters and does not start
                                // with 0. A lone "0" therefore blocks further digits until it is
                                // deleted.
                                if (WM.SelectedEditText.name[0].Equals('A') && (value.Length == 0))
                                {
                                    value = key;
                                }
                                else if (WM.SelectedEditText.name[0].Equals('A') && value.Length < 3 && !value[0].Equals('0'))
                                    value = value + key;
                                else if (!WM.SelectedEditText.name[0].Equals('A'))
                                {
                                    // Non-A digits follow the same length rules as the 0 key,
                                    // except that an empty field takes the digit itself ("" then 5
                                    // gives 5").
                                    if (value.Length == 3 && (value.IndexOf(".") == -1))
                                        value = value + "." + key;
                                    else if (value.Length < 3 && value.IndexOf(".") == -1)
                                        value = value + key;
                                    else if (value.IndexOf(".") != -1 && (value.Length - value.IndexOf(".")) < 3)
                                        value = value + key;
                                    value = value + "\"";
                                }
                                break;
                        }

                        break;

                    // Imperial inches: the text is built from a whole part, an optional space made
                    // by the dot key, and a fraction with '/', followed by an inch mark, as in 12
                    // 3/4". 'A' fields take up to three plain digits with no mark.
                    case Constants.UNITS_IMPERIAL_INCHES:

                        // The mark is stripped as in decimal inches. The shared step after this
                        // switch puts one back on any non-empty, non-A field.
                        if (value.IndexOf("\"") != -1) value = value.Remove(value.IndexOf("\""), 1);

                        switch (key)
                        {
                            case "0":
                                // 'A' fields follow the same zero rules as in decimal inches.
                                if (WM.SelectedEditText.name[0].Equals('A') && (value.Length == 0))
                                {
                                    value = "0";
                                }
                                else
                                {
                                    if (WM.SelectedEditText.name[0].Equals('A') && value.Equals("0"))
                                    {
                                        value = "0";
                                    }

                                    else
                                    {
                                        if (WM.SelectedEditText.name[0].Equals('A') && value.Length < 3)
                                            value = value + "0";
                                        else
                                        {
                                            if (!WM.SelectedEditText.name[0].Equals('A'))
                                            {
                                                // For 'B' and 'P' the checks run in order, and the
                                                // first match appends and leaves the switch through
                                                // break. An empty field becomes "0", and a single
                                                // non-zero digit gets a 0 ("1" gives "10"). A single
                                                // digit after the space or after the slash also gets
                                                // a 0 ("0 1" gives "0 10", "1/1" gives "1/10").
                                                // Anything else ignores the key.
                                                if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                                {
                                                    if (value.Length == 0)
                                                    {
                                                        value = "0";
                                                        break;
                                                    }
                                                }
                                                if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                                {
                                                    if (value.IndexOf(" ") == -1 && value.Length == 1 && !value[0].Equals('0'))
                                                    {
                                                        value += "0";
                                                        break;
                                                    }
                                                }
                                                if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                                {
                                                    if (value.IndexOf(" ") != -1 && value.Length - value.IndexOf(" ") == 2)
                                                    {
                                                        value += "0";
                                                        break;
                                                    }
                                                }
                                                if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                                {
                                                    if (value.IndexOf("/") != -1 && value.Length - value.IndexOf("/") == 2)
                                                    {
                                                        value += "0";
                                                        break;
                                                    }
                                                }
                                                // Other fields: empty becomes "0 ", a zero whole
                                                // part with its space. One or two whole digits take
                                                // the 0, and a trailing space or slash refuses it.
                                                // One digit after the space takes it while the text
                                                // is under six characters, and one digit after the
                                                // slash takes it. Three whole digits get the space
                                                // instead of a fourth digit ("123" gives "123 ").
                                                if (!WM.SelectedEditText.name[0].Equals('B') && !WM.SelectedEditText.name[0].Equals('P'))
                                                {
                                                    if (value.Length == 0) // пример 0 xxx
                                                    {
                                                        value += "0 ";
                                                    }

                                                    else

                                                    if (value.Length >= 1 && value.IndexOf(" ") == -1 && value.Length < 3)
                                                        value += "0";


                                                    else
                                                    if (value.IndexOf(" ") == (value.Length - 1) || value.IndexOf("/") == (value.Length - 1))
                                                        value = value;
                                                    else
                                                    if (value.IndexOf(" ") != -1 && value.Length < 6 && (value.Length - value.IndexOf(" ")) < 3 && value.IndexOf("/") == -1)
                                                        value += "0";
                                                    else
                                                    if ((value.Length - value.IndexOf("/")) == 2)
                                                        value += "0";
                                                    else


                                                    if (value.Length == 3 && value.IndexOf(" ") == -1)
                                                        value += " ";

                                                }

                                            }
                                        }


                                    }

                                }

                                break;

                            case "back":

                                if (value.Length != 0)
                                {
                                    // The "0 " that an empty field can get from the 0 or dot key
                                    // is removed whole. Otherwise one character goes, so 12 3/4"
                                    // becomes 12 3/ and then gets its mark back below.
                                    if ((value.Length == 2) && (value[0].Equals('0')) && (value[1].Equals(' ')))
                                    {
                                        value = string.Empty;
                                    }
                                    else
                                    {
                                        value = value.Substring(0, value.Length - 1);
                                    }
                                }


                                break;

                            case "ok":
                                // OK toggles the panel, but ok stays false, so the field is
                                // rewritten with its mark restored.
                                ShowClose();
                                break;

                            case "slash":
                                // 'A' fields refuse the slash. 'B' and 'P' take it after a whole
                                // part with no space that does not start with 0 ("3" gives "3/"),
                                // or after one or two digits following the space ("0 3" gives "0
                                // 3/"). Any non-A field also takes it when there are at least
                                // three characters, a space followed by something, and no slash
                                // yet ("12 3" gives "12 3/").
                                if (!WM.SelectedEditText.name[0].Equals('A'))
                                {
                                    Debug.Log("slash " + value.Length + " " + value.IndexOf(" ")+value.IndexOf("/"));

                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.IndexOf("/") == -1 && value.Length > 0 && value.IndexOf(" ") == -1 && !value[0].Equals('0'))
                                        {
                                            value += "/";
                                            break;
                                        }
                                    }
                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.IndexOf("/") == -1 && value.Length > 0 && value.IndexOf(" ") != -1 && (value.Length - value.IndexOf(" ")) >= 2 && (value.Length - value.IndexOf(" "))<=3)
                                        {
                                            value += "/";
                                            break;
                                        }
                                    }
                                    if ((value.Length >= 3) && (value.IndexOf(" ") != -1) && (value.IndexOf(" ") < value.Length - 1) && value.IndexOf("/") == -1)
                                        value += "/";

                                }
                                break;
                            case "dot":

                                Debug.Log("space");
                                // In imperial inches the dot key types the space. 'A' fields
                                // ignore it, an empty field becomes "0 ", and otherwise one space
                                // is added, only before any slash and while the text has at most
                                // three characters ("12" gives "12 ").
                                if (!WM.SelectedEditText.name[0].Equals('A'))
                                {

                                    if (value.Length == 0)
                                    {
                                        value += "0 ";
                                    }
                                    else


                                        if (value.IndexOf(" ") == -1 && value.Length <= 3 && value.IndexOf("/") == -1)
                                        value += " ";






                                }

                                break;

                            default:


                                // 'A' fields take digits by the same rules as in decimal inches.
                                if (WM.SelectedEditText.name[0].Equals('A') && (value.Length == 0))
                                {
                                    value = key; // первый раз цифра
                                }
                                else if (WM.SelectedEditText.name[0].Equals('A') && value.Length < 3 && !value[0].Equals('0'))
                                    value = value + key;
                                else if (!WM.SelectedEditText.name[0].Equals('A'))
                                {
                                    // For 'B' and 'P' the checks run in order, and the first match
                                    // appends and breaks out. An empty field takes the digit, and
                                    // a lone 0 takes a space and the digit ("0" then 3 gives "0
                                    // 3"). A lone other digit takes a second digit ("1" gives
                                    // "12"). With no digit or one digit after the space and no
                                    // slash, the text is extended ("0 3" gives "0 35").
                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.Length == 0) // 1-й символ нельзя 0
                                        {
                                            value = key;
                                            break;
                                        }
                                    }
                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.Length == 1 && value[0].Equals('0')) // ставим 0 вначале, только если он число 1 символ
                                        {
                                            value = value + " " + key;
                                            break;
                                        }
                                    }

                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.Length == 1 && !value[0].Equals('0'))
                                        {
                                            value = value + key;
                                            break;
                                        }
                                    }

                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.Length >= 2 && value.IndexOf(" ") != -1 && (value.Length - value.IndexOf(" ")) > 0 && (value.Length - value.IndexOf(" ")) < 3 && value.IndexOf("/") == -1)
                                        {
                                            value = value + key;
                                            break;
                                        }
                                    }

                                    // Two whole digits with no space send the next digit after an
                                    // inserted slash ("12" then 5 gives "12/5"). After that, the
                                    // slash part takes up to two digits, with or without a space
                                    // ("12/5" gives "12/56").
                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.Length == 2 && value.IndexOf(" ") == -1 && value.IndexOf("/") == -1) // ставим /
                                        {
                                            value = value + "/" + key;
                                            break;
                                        }
                                    }

                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.Length >= 2 && value.IndexOf(" ") == -1 && value.IndexOf("/") != -1 && (value.Length - value.IndexOf("/")) > 0 && (value.Length - value.IndexOf("/"))<3)
                                        {
                                            value = value+key; 
                                            break;
                                        }
                                    }

                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if ( value.Length >= 2 && value.IndexOf(" ") != -1 && value.IndexOf("/") != -1 && (value.Length - value.IndexOf("/")) > 0 && (value.Length - value.IndexOf("/"))<3)
                                        {
                                            value = value + key;
                                            break;
                                        }
                                    }
                                    if (WM.SelectedEditText.name[0].Equals('B') || WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        // Two digits after the space and no slash: the next digit
                                        // goes after an inserted slash ("0 35" then 6 gives "0
                                        // 35/6"). When no check matches, the key is ignored.
                                        if (value.IndexOf(" ") != -1 && value.Length < 7 && (value.Length - value.IndexOf(" ")) == 3 && value.IndexOf("/") == -1) // ставим /
                                        {
                                            value = value + "/" + key;
                                            break;
                                        }
                                    }


                                    // Other non-A fields: up to three whole digits, and a fourth
                                    // digit moves after a space ("123" then 4 gives "123 4"). Up
                                    // to two digits follow the space, then a slash is inserted
                                    // before the next digit ("123 45" then 6 gives "123 45/6"),
                                    // and up to two digits follow the slash.
                                    if (!WM.SelectedEditText.name[0].Equals('B') && !WM.SelectedEditText.name[0].Equals('P'))
                                    {
                                        if (value.Length < 3 && value.IndexOf(" ") == -1)
                                            value = value + key;
                                        else
                                        if (value.Length == 3 && value.IndexOf(" ") == -1)
                                            value = value + " " + key;
                                        else
                                        if (value.Length >= 2 && value.IndexOf(" ") != -1 && (value.Length - value.IndexOf(" ")) < 3 && (value.Length - value.IndexOf(" ")) > 0 && value.IndexOf("/") == -1 && value.Length < 6)
                                            value = value + key;
                                        else
                                         if (value.IndexOf(" ") != -1 && value.Length < 7 && (value.Length - value.IndexOf(" ")) == 3 && value.IndexOf("/") == -1) // ставим /
                                        {
                                            value = value + "/" + key;
                                        }
                                        else if (value.IndexOf("/") != -1 && (value.Length - value.IndexOf("/")) < 3)
                                            value = value + key;
                                    }





                                }

                                break;
                        }

                        if (WM.SelectedEditText != null)
                        {
                            // Shared by every imperial key: any non-empty, non-A field gets one
                            // inch mark back, replacing the one stripped before the switch.
                            if (!WM.SelectedEditText.name[0].Equals('A') && value.Length != 0)
                            {
                                value = value + "\"";
                            }
                        }

                        break;

                }

                // The text is written back on every path but the units 2 OK key, which leaves the
                // field, inch mark included, as it is.
                if (!ok) WM.SelectedEditText.GetComponent<Text>().text = value;
            }
        }
    }


    public void NextKeyDown()
    {
        // Moves to the next field by calling NextEditText on the active window's script, found by
        // object name; the settings window's object is "ParamsWindow". In any other active window
        // the key has no effect.
        switch (WM.ActiveWindow)
        {
            case Constants.CHANGE_SHEET_WINDOW: // обработка клавиши NEXT(ChangeSheet)
                GameObject.Find("ChangeSheet").GetComponent<SelectSheetScript>().NextEditText();
                next = true;
                break;

            case Constants.SETTINGS_WINDOW: // обработка клавиши NEXT(ParamsWindow)
                GameObject.Find("ParamsWindow").GetComponent<ParametersScript>().NextEditText();
                next = true;
                break;

            case Constants.PARTS_WINDOW: // обработка клавиши NEXT(PartsWindow)
                GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().NextEditText();
                next = true;
                break;
            case Constants.SNIPS_WINDOW: // обработка клавиши NEXT(SnipsWindow)
                GameObject.Find("SnipsWindow").GetComponent<SnipsWindowScript>().NextEditText();
                next = true;
                break;
        }
    }

    // Обработка клавиш с клавиатуры
    //--------------------------------------------------------------------------------
    void Update()
    {
        // The keypad's own copy handles the keys, so a key acts once.
        if (gameObject.name.Equals("GI")) return;

        // GetKeyUp fires once on release, so holding a key does not repeat it.
        if (Input.GetKeyUp(KeyCode.Tab))
        {
            NextKeyDown();
        }

        if (Input.GetKeyUp(KeyCode.Backspace))
        {
            KeyDown("back");
        }

        // Top-row and numeric-pad digits send the same digit strings to KeyDown. No physical key
        // is mapped here to "dot", "slash" or "ok".
        if ((Input.GetKeyUp(KeyCode.Alpha0))||(Input.GetKeyUp(KeyCode.Keypad0)))
        {
            KeyDown("0");
        }

        if ((Input.GetKeyUp(KeyCode.Alpha1))||(Input.GetKeyUp(KeyCode.Keypad1)))
        {
            KeyDown("1");
        }

        if ((Input.GetKeyUp(KeyCode.Alpha2))||(Input.GetKeyUp(KeyCode.Keypad2)))
        {
            KeyDown("2");
        }

        if ((Input.GetKeyUp(KeyCode.Alpha3))||(Input.GetKeyUp(KeyCode.Keypad3)))
        {
            KeyDown("3");
        }
        if ((Input.GetKeyUp(KeyCode.Alpha4))||(Input.GetKeyUp(KeyCode.Keypad4)))
        {
            KeyDown("4");
        }
        if ((Input.GetKeyUp(KeyCode.Alpha5))||(Input.GetKeyUp(KeyCode.Keypad5)))
        {
            KeyDown("5");
        }
        if ((Input.GetKeyUp(KeyCode.Alpha6))||(Input.GetKeyUp(KeyCode.Keypad6)))
        {
            KeyDown("6");
        }
        if ((Input.GetKeyUp(KeyCode.Alpha7))||(Input.GetKeyUp(KeyCode.Keypad7)))
        {
            KeyDown("7");
        }
        if ((Input.GetKeyUp(KeyCode.Alpha8))||(Input.GetKeyUp(KeyCode.Keypad8)))
        {
            KeyDown("8");
        }
        if ((Input.GetKeyUp(KeyCode.Alpha9))||(Input.GetKeyUp(KeyCode.Keypad9)))
        {
            KeyDown("9");
        }
        // Arrow releases only record the direction. The dispatch below then makes at most one
        // ArrowClick per frame.
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            arrowDown = true;
            arrow = Constants.LEFT_ARROW;
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            arrowDown = true;
            arrow = Constants.RIGHT_ARROW;
        }
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            arrowDown = true;
            arrow = Constants.UP_ARROW;
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            arrowDown = true;
            arrow = Constants.DOWN_ARROW;
        }
        if (arrowDown)
        {
            // Arrows reach ChangeSheet, PartsWindow and SnipsWindow only. In any other window,
            // settings included, they are dropped, and arrowDown is still cleared.
            switch (WM.ActiveWindow)
            {
                case Constants.CHANGE_SHEET_WINDOW:
                    GameObject.Find("ChangeSheet").GetComponent<SelectSheetScript>().ArrowClick(arrow);
                    break;
                case Constants.PARTS_WINDOW:
                    GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().ArrowClick(arrow);
                    break;
                case Constants.SNIPS_WINDOW:
                    GameObject.Find("SnipsWindow").GetComponent<SnipsWindowScript>().ArrowClick(arrow);
                    break;
            }
            arrowDown = false;
        }

        // Space goes only to the parts window's SpaceClick and does not type the imperial
        // separator, which comes only through KeyDown("dot").
        if (Input.GetKeyUp(KeyCode.Space))
        {
            switch (WM.ActiveWindow)
            {
                case Constants.PARTS_WINDOW:
                    GameObject.Find("PartsWindow").GetComponent<PartsWindowScript>().SpaceClick();
                    break;

            }

        }



    }
}
