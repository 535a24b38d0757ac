/*
 * Central state on the "GI" object that the dialogs look up: the current Order, the sheet list,
 * the active path and selection, PDF options, storage folders and the localized string table Lng.
 * Start creates an empty order and loads saved parameters through IOScript. It then finds or
 * creates the working folders for the platform, picks a language on first run, calls
 * WindowsManager.AfterStart and opens the START window on first run. ChangeUnits rescales every
 * stored size, and StartNewOrder resets the order and writes it to a new file. Settings are saved
 * on Exit, on destroy and on pause.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public partial class GlobalParameters : MonoBehaviour
{
    public bool PRO = true;
    public bool GDPR_Agreements = false;
    [SerializeField] private GameObject GDPRStartPrefab;
    private GameObject GDPRWindow;

    public string version;
    [SerializeField]
    private Text AppNameText;
    public Order order;
    public float ClickDelay = 0;
    /// <summary>
    /// Three-letter code that Start maps to a string table and to flag and advert sprites; a code
    /// not in that switch falls back to English.
    /// </summary>
    public string LNG = "RUS";
    /// <summary>
    /// Looked up by position, either with a plain number or with _LanguageID cast to int.
    /// </summary>
    public string[] Lng;
    public Sprite Lng_Sprite;
    [SerializeField] private Sprite Rus_Sprite;
    [SerializeField] private Sprite Eng_Sprite;
    [SerializeField] private Sprite Por_Sprite;
    [SerializeField] private Sprite Spn_Sprite;
    [SerializeField] private Sprite Frn_Sprite;
    [SerializeField] private Sprite Ger_Sprite;
    [SerializeField] private Sprite Hol_Sprite;
    [SerializeField] private Sprite Czh_Sprite;
    [SerializeField] private Sprite Blg_Sprite;
    [SerializeField] private Sprite Trk_Sprite;
    [SerializeField] private Sprite Izr_Sprite;
    [SerializeField] private Sprite Uzb_Sprite;
    [SerializeField] private Sprite Ukr_Sprite;
    [SerializeField] private Sprite Arm_Sprite;
    public Sprite Rus_ADS_Sprite;
    public Sprite Eng_ADS_Sprite;
    public Sprite Por_ADS_Sprite;
    public Sprite Spn_ADS_Sprite;
    public Sprite Frn_ADS_Sprite;
    public Sprite Ger_ADS_Sprite;
    public Sprite Hol_ADS_Sprite;
    public Sprite Czh_ADS_Sprite;
    public Sprite Blg_ADS_Sprite;
    public Sprite Trk_ADS_Sprite;
    public Sprite Izr_ADS_Sprite;
    public Sprite Uzb_ADS_Sprite;
    public Sprite AD_Sprite;


    public bool PDF_OrderInfo = true;
    public bool PDF_Parts_List = true;
    public bool PDF_Edging_on_Parts_List = true;
    public bool PDF_Maps = true;
    public bool PDF_Edging_On_Maps = true;
    public int Country = 0;
    public string ActiveFile;
    public string PDFFile;
    public string ActivePath;
    public string SelectedFile;
    public string SelectedFolder;
    /// <summary>
    /// 1 makes the delete dialog act on SelectedFile and 2 on SelectedFolder; any other value makes
    /// it delete nothing.
    /// </summary>
    public int selected = 0;
    public int Device = 1; // Определяет используемое устройство: 0-ПК, 1-планшет 7 дюймов, 2-планшет 5 дюймов, 3-планшет 3 дюйма,4-тфлон,5-маленький телефон
    public int Device_Orientation = 1; //Определяет ориентации при 0-книжная,1- альбомная
    public bool KeyboardON = true; //Определяет отображение экранной клавиатуры 

    public string FontFilePath = @"C:\fonts\OpenSans\OpenSans-Regular.ttf.stream";
    /// <summary>
    /// These paths stay null unless Start finds or creates them on Android (on iOS and in the
    /// editor only PDFFolderPath is set), so code that reads them must allow for null.
    /// </summary>
    public string SketchCutFolderPath = null;
    public string PDFFolderPath = null;
    public string SDCardPath = null;
    public string InternalStoragePath = null;
    public string DownloadsFolder = null;
    public string DownloadsFolderPath = null;
    public string DocumentsFolder = null;
    public string DocumentsFolderPath = null;
    public string DeskTopFolder = null;

    public int SheetSizeCount = 0;
    public List<Sheet> Sheets;

    public bool CuttingOK = false;

    public bool firstRun = true;
    public bool ADS_ON = true;

    WindowsManager WM;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 30;//!!! это нужно чтобы игра не летала на телефонах, при не скольких Target FPS = 60

        AppNameText.text = "SketchCut PRO";
        WM = GetComponent<WindowsManager>();
        // The lists are created here so StartNewOrder and ChangeUnits can clear and loop over them
        // without null checks.
        order = new Order();
        order.Parts = new List<Part>();
        order.Snips = new List<Snip>();
        order.NSnips = new List<Snip>();
        Sheets = new List<Sheet>();

        order.parameters = gameObject.GetComponent<IOScript>().ReadSettings();
        if (Application.platform == RuntimePlatform.Android)
        {
            // Checked again on every start: a non-null result that differs replaces the stored
            // path, and a null result keeps whatever InternalStoragePath already holds.
            string CurrentInternalStorage = gameObject.GetComponent<IOScript>().GetInternalStorage();
            if (CurrentInternalStorage != null && !CurrentInternalStorage.Equals(InternalStoragePath))
            {
                InternalStoragePath = CurrentInternalStorage;
            }

            string FolderPath = null;
            if (InternalStoragePath != null)
            {
                // Each folder depends on the one before: with no storage path there is no
                // SketchCut folder, and with no SketchCut folder there is no PDF folder.
                FolderPath = Path.Combine(InternalStoragePath, "SketchCut");  
            }
            if (FolderPath != null)
            {
                // If checking or creating the folder throws, the path is set to null and Start
                // goes on.
                try
                {
                    if (Directory.Exists(FolderPath))
                    {
                        SketchCutFolderPath = FolderPath;
                    }
                    else
                    {
                        Directory.CreateDirectory(FolderPath);
                        SketchCutFolderPath = FolderPath;
                    }
                }
                catch
                {
                    SketchCutFolderPath = null;
                }
            }

            FolderPath = null;
            if (SketchCutFolderPath != null)
            {
                FolderPath = Path.Combine(SketchCutFolderPath, "PDF");               
            }
            if (FolderPath != null)
            {
                try
                {
                    if (Directory.Exists(FolderPath))
                    {
                        PDFFolderPath = FolderPath;
                    }
                    else
                    {
                        Directory.CreateDirectory(FolderPath);
                        PDFFolderPath = FolderPath;
                    }
                }
                catch
                {
                    PDFFolderPath = null;
                }
            }

            FolderPath = null;
            if (InternalStoragePath != null)
            {                
                // The Documents and Downloads paths are stored only if those folders already
                // exist, and they are never created. Each lookup catches its own exceptions, so a
                // failure in one does not stop the other.
                try
                {
                    DocumentsFolder = gameObject.GetComponent<IOScript>().Get_Documents_Folder();
                    if (DocumentsFolder != null)
                    {
                        FolderPath = Path.Combine(InternalStoragePath, DocumentsFolder);
                        DirectoryInfo directory = new DirectoryInfo(FolderPath);
                        if (directory.Exists)
                        {
                            DocumentsFolderPath = FolderPath;
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    DownloadsFolder = gameObject.GetComponent<IOScript>().Get_Downloads_Folder();
                    if (DownloadsFolder != null)
                    {
                        FolderPath = Path.Combine(InternalStoragePath, DownloadsFolder);
                        DirectoryInfo directory = new DirectoryInfo(FolderPath);
                        if (directory.Exists)
                        {
                            DownloadsFolderPath = FolderPath;
                        }
                    }
                }
                catch
                {
                }
            }
            // An ActivePath that is already set is kept; only a null or empty one is replaced by
            // the default that IOScript builds from the storage path and "SketchCut".
            if (ActivePath == null || ActivePath.Equals(string.Empty))
            {
                ActivePath = GetComponent<IOScript>().SetDefualtActivePath(InternalStoragePath, "SketchCut");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Files and PDFs share the persistent data folder here; platforms in none of these
            // branches, such as the Windows player, leave both paths as they were.
            ActivePath = Application.persistentDataPath;
            PDFFolderPath = ActivePath;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ActivePath = Application.persistentDataPath;
            PDFFolderPath = ActivePath;
        }

        // The system language is detected on first run only. Czech maps to "CHZ", and any system
        // language not listed becomes "ENG".
        if (firstRun)
        {
            if (Application.systemLanguage == SystemLanguage.English) { LNG = "ENG"; }
            else if (Application.systemLanguage == SystemLanguage.Portuguese) { LNG = "POR"; }
            else if (Application.systemLanguage == SystemLanguage.Spanish) { LNG = "SPN"; }
            else if (Application.systemLanguage == SystemLanguage.Russian) { LNG = "RUS"; }
            else if (Application.systemLanguage == SystemLanguage.French) { LNG = "FRN"; }
            else if (Application.systemLanguage == SystemLanguage.German) { LNG = "GER"; }
            else if (Application.systemLanguage == SystemLanguage.Czech) { LNG = "CHZ"; }
            else if (Application.systemLanguage == SystemLanguage.Bulgarian) { LNG = "BLG"; }
            else if (Application.systemLanguage == SystemLanguage.Ukrainian) { LNG = "UKR"; }
            else { LNG = "ENG"; }
        }
        // Each case sets the string table, flag sprite and advert sprite together. "NED" selects
        // the HOL table, and UKR and ARM use the Russian advert sprite. An unknown code such as
        // "XYZ" falls to the English default.
        switch (LNG)
        {
            case "RUS": Lng = Languages.RUS; Lng_Sprite = Rus_Sprite; AD_Sprite = Rus_ADS_Sprite; break;
            case "ENG": Lng = Languages.ENG; Lng_Sprite = Eng_Sprite; AD_Sprite = Eng_ADS_Sprite; break;
            case "POR": Lng = Languages.POR; Lng_Sprite = Por_Sprite; AD_Sprite = Por_ADS_Sprite; break;
            case "SPN": Lng = Languages.SPN; Lng_Sprite = Spn_Sprite; AD_Sprite = Spn_ADS_Sprite; break;
            case "GER": Lng = Languages.GER; Lng_Sprite = Ger_Sprite; AD_Sprite = Ger_ADS_Sprite; break;
            case "FRN": Lng = Languages.FRN; Lng_Sprite = Frn_Sprite; AD_Sprite = Frn_ADS_Sprite; break;
            case "NED": Lng = Languages.HOL; Lng_Sprite = Hol_Sprite; AD_Sprite = Hol_ADS_Sprite; break;
            case "CHZ": Lng = Languages.CZH; Lng_Sprite = Czh_Sprite; AD_Sprite = Czh_ADS_Sprite; break;
            case "BLG": Lng = Languages.BLG; Lng_Sprite = Blg_Sprite; AD_Sprite = Blg_ADS_Sprite; break;
            case "TRK": Lng = Languages.TRK; Lng_Sprite = Trk_Sprite; AD_Sprite = Trk_ADS_Sprite; break;
            case "IZR": Lng = Languages.IZR; Lng_Sprite = Izr_Sprite; AD_Sprite = Izr_ADS_Sprite; break;
            case "UZB": Lng = Languages.UZB; Lng_Sprite = Uzb_Sprite; AD_Sprite = Uzb_ADS_Sprite; break;
            case "UKR": Lng = Languages.UKR; Lng_Sprite = Ukr_Sprite; AD_Sprite = Rus_ADS_Sprite; break;
            case "ARM": Lng = Languages.ARM; Lng_Sprite = Arm_Sprite; AD_Sprite = Rus_ADS_Sprite; break;
            default: Lng = Languages.ENG; Lng_Sprite = Eng_Sprite; AD_Sprite = Eng_ADS_Sprite; break;
        }
        // AfterStart runs after the language table and sprites are assigned, and the font path is
        // resolved only after it returns.
        WM.AfterStart();

        FontFilePath = SetFont();
        if (firstRun)
        {
            WM.ChangeWindow((int)WindowsManager.Win.START);
        }
    }

    /// <summary>
    /// On Android, returns a path in persistent data to a readable copy of the font. Streaming
    /// assets are packed inside the APK there, so the file is read through WWW and copied out when
    /// no copy exists yet. Returns null if the copy cannot be written. All other platforms get the
    /// streaming assets path directly.
    /// </summary>
    public string SetFont()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string fontPath = null;
            if (File.Exists(Path.Combine(Application.persistentDataPath, "OpenSans.font")))
            {
                fontPath = Path.Combine(Application.persistentDataPath, "OpenSans.font");
            }
            else
            {
                string fAssets = Application.streamingAssetsPath;
                try
                {
                    // This block only logs the streaming assets listing and whether the font is
                    // visible; nothing in it changes the path that is returned.
                    FileInfo fInfo = new FileInfo(Path.Combine(fAssets, "OpenSans.font"));
                    DirectoryInfo dInfo = new DirectoryInfo(fAssets);
                    FileInfo[] files = dInfo.GetFiles("*.*");
                    Debug.Log("streaming files count = " + files.Length + "\n");
                    for (int i = 0; i < files.Length; i++)
                    {
                        Debug.Log(files[i].Name + "\n");
                    }
                    if (fInfo.Exists)
                    {
                        Debug.Log("Font Exist");
                    }
                    else
                    {
                        Debug.Log("Font NOT Exist");
                    }
                }
                catch
                {
                    Debug.Log("Error on reading streaming assets" + "\n");
                }                
                string url = Path.Combine(Application.streamingAssetsPath, "OpenSans.font");
                WWW reader = new WWW(url);
                // Blocks the main thread until the request finishes, so reader.bytes is complete
                // when it is written below.
                while (!reader.isDone) { }
                String Font = string.Empty;
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    Font = Application.persistentDataPath + "\\OpenSans.font";
                }
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
                    || Application.platform == RuntimePlatform.OSXPlayer)
                {
                    Font = Application.persistentDataPath + "/OpenSans.font";
                }
                try
                {
                    // If writing fails, fontPath is null, and Start stores that in FontFilePath.
                    File.WriteAllBytes(Font, reader.bytes);
                    fontPath = Font;
                }
                catch
                {
                    fontPath = null;
                }
                
            }

            return fontPath;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Path.Combine(Application.streamingAssetsPath, "OpenSans.font");
        }
        else
        {
            return Path.Combine(Application.streamingAssetsPath, "OpenSans.font");
        }
    }

    /// <summary>
    /// Clears the order's change flags, counts, lists and text fields, sets both minimum sizes to
    /// 100 and turns EditOn on in the loaded parameters. It then saves the empty order to
    /// path/filename and updates the shown name, ActiveFile and ActivePath.
    /// </summary>
    public void StartNewOrder(string path, string filename)
    {
        order.ChangeEdging = false;
        order.ChangeParameters = false;
        order.ChangeParts = false;
        order.ChangeSnips = false;
        order.ChangeMaps = false;
        // Uses the current culture's short date format.
        order.Date = DateTime.Now.ToShortDateString();
        order.parameters.EditOn = true;
        order.Info = string.Empty;
        order.Material = string.Empty;
        order.MinLength = 100;
        order.MinWidth = 100;
        order.NSnips.Clear();
        order.Parts.Clear();
        order.Snips.Clear();
        order.PartsCount = 0;
        order.PartsCount = 0;
        order.PartsSq = 0;
        order.ReadyDate = string.Empty;
        order.SheetCount = 0;
        order.SnipsCount = 0;
        order.Thickness = order.Thickness;
        order.UsedSnipsCount = 0;
        order.ActiveFile = filename;
        // SaveFile gets the full path built here; ActiveFile and ActivePath on this component are
        // updated only after the save, but order.ActiveFile is set before it.
        GetComponent<IOScript>().SaveFile(Path.Combine(path, filename));

        // GameObject.Find returns null when no active object has this name, and this line then
        // throws.
        GameObject.Find("ActiveFileNameText").GetComponent<Text>().text = order.ActiveFile;
        ActiveFile = order.ActiveFile;
        ActivePath = path;
    }

    /// <summary>
    /// cu is the current unit. Each size (sheet length and width, padding, blade, every sheet, snip
    /// and part) is converted from cu to nu by MyUtils.ConvertSize, which returns a string. Units
    /// changes only at the end, so every conversion in between uses the old unit as its source.
    /// </summary>
    public void ChangeUnits(int nu)
    {
        Debug.Log("Change Units");
        int cu = order.parameters.Units;

        order.parameters._ListLength = MyUtils.ConvertSize(order.parameters._ListLength, cu, nu);
        Debug.Log("ChangeUnits " + order.parameters._ListLength);
        order.parameters._ListWidth = MyUtils.ConvertSize(order.parameters._ListWidth, cu, nu);
        order.parameters._Padding = MyUtils.ConvertSize(order.parameters._Padding, cu, nu);
        order.parameters._Blade = MyUtils.ConvertSize(order.parameters._Blade, cu, nu);
        Debug.Log("Sheets Count " + Sheets.Count);
        for (int i = 0; i < Sheets.Count; i++)
        {
            Sheets[i]._length = MyUtils.ConvertSize(Sheets[i]._length, cu, nu);
            Sheets[i]._width = MyUtils.ConvertSize(Sheets[i]._width, cu, nu);
        }
        for (int i = 0; i < order.Snips.Count; i++)
        {
            order.Snips[i]._length = MyUtils.ConvertSize(order.Snips[i]._length, cu, nu);
            // The mm field is derived again from the value just converted, going from nu to mm.
            // int.Parse throws FormatException unless ConvertSize returns a whole number here.
            order.Snips[i].Length_mm = int.Parse(MyUtils.ConvertSize(order.Snips[i]._length, nu, (int)GlobalParameters._Units.mm));
            order.Snips[i]._width = MyUtils.ConvertSize(order.Snips[i]._width, cu, nu);
            order.Snips[i].Width_mm = int.Parse(MyUtils.ConvertSize(order.Snips[i]._width, nu, (int)GlobalParameters._Units.mm));

        }
        for (int i = 0; i < order.Parts.Count; i++)
        {
            order.Parts[i]._length = MyUtils.ConvertSize(order.Parts[i]._length, cu, nu);
            order.Parts[i].Length_mm = int.Parse(MyUtils.ConvertSize(order.Parts[i]._length, nu, (int)GlobalParameters._Units.mm));
            order.Parts[i]._width = MyUtils.ConvertSize(order.Parts[i]._width, cu, nu);
            order.Parts[i].Width_mm = int.Parse(MyUtils.ConvertSize(order.Parts[i]._width, nu, (int)GlobalParameters._Units.mm));
        }
        order.parameters.Units = nu;

    }

    /// <summary>
    /// Settings are written before quitting; in the editor Application.Quit is ignored, so the app
    /// keeps running.
    /// </summary>
    public void Exit()
    {
        Debug.Log("Exit");
        gameObject.GetComponent<IOScript>().SaveSettings(order.parameters);
        Application.Quit();

    }

    void OnDestroy()
    {
        // Also saves when the object is destroyed without Exit, for example when the app shuts
        // down.
        gameObject.GetComponent<IOScript>().SaveSettings(order.parameters);
    }

    /// <summary>
    /// Mobile apps are often killed while paused, so settings and the current order are saved to
    /// autosave.sct on pause, in the SketchCut folder, or in the app's data folder where Start set
    /// none (iOS, the editor, an Android storage that could not be used).
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Only the move into pause saves; resuming passes false and does nothing.
        if (pauseStatus) //Выходим
        {
            gameObject.GetComponent<IOScript>().SaveSettings(order.parameters);
            // IsNullOrEmpty covers both the null that Start can leave and an empty string.
            GetComponent<IOScript>().SaveFile(Path.Combine(string.IsNullOrEmpty(SketchCutFolderPath) ? Application.persistentDataPath : SketchCutFolderPath, "autosave.sct"));
        }
    }

}
