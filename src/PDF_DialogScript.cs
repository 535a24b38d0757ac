/*
 * Runs the dialog that exports the current order to a PDF file and browses the folder it goes
 * into. Start reads shared settings from the GlobalParameters on the "GI" object, localises the
 * labels, picks a start folder for the platform and calls DrawWindow. DrawWindow lists .pdf files
 * and subfolders through IOScript, rebuilds the rows and clears the selection kept in
 * GlobalParameters. The toggles mirror the PDF export settings. ReadCheck copies them back on save
 * and on destroy. SaveClick either asks for confirmation on a name clash or exports through
 * MyUtils.Export_to_PDF and redraws.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PDF_DialogScript : MonoBehaviour
{
     /// <summary>
     /// The shared scene object named "GI"; Start finds it, and it supplies GlobalParameters,
     /// WindowsManager and the IOScript used for listing.
     /// </summary>
     GameObject GI;
    public GameObject IF;
    public GameObject DriveContainer;
    public GameObject FileContainer;

    [SerializeField]
    private Text PathString;
    [SerializeField]
    private Text WindowTitle;
    [SerializeField]
    private Text OKButton;
    [SerializeField]
    private Text OpenButton;
    [SerializeField]
    private Text CancelButton;
    [SerializeField]
    private Text FoldersString;
    [SerializeField]
    private Text DeskTopString;
    [SerializeField]
    private Text DocumentsString;
    [SerializeField]
    private Text DownloadsString;
    [SerializeField]
    private Text DrivesString;
    [SerializeField]
    private Text FileExt;
    [SerializeField]
    private Text InfTExt;
    [SerializeField]
    private Text PartsListText;
    [SerializeField]
    private Text ESListText;
    [SerializeField]
    private Text DiagramsText;
    [SerializeField]
    private Text ESDiagramsText;
    [SerializeField]
    private Text ShareButton;
    [SerializeField]
    private Text iTunesString;
    [SerializeField]
    private Text AppNameString;

    [SerializeField]
    private GameObject DrivePrefab;
    [SerializeField]
    private GameObject FolderPrefab;
    [SerializeField]
    private GameObject FilePrefab;
    [SerializeField]
    private GameObject FolderUPPrefab;
    [SerializeField]
    private GameObject NewFolderPrefab;
    [SerializeField]
    private GameObject DeleteFilePrefab;
    [SerializeField]
    private GameObject SelectFIlePrefab;

    // prefs PDF

    [SerializeField]
    private Toggle OrderToggle;
    [SerializeField]
    private Toggle PartsListToggle;
    [SerializeField]
    private Toggle EdgingPLToggle;
    [SerializeField]
    private Toggle MapsToggle;
    [SerializeField]
    private Toggle EdgingMapsToggle;

    [SerializeField]
    private Scrollbar Scroll_bar;
    /// <summary>
    /// Filename pattern handed to IOScript; Start replaces it with "*.pdf" before the first
    /// listing.
    /// </summary>
    private string mask = "*.*";

    /// <summary>
    /// Filled by DrawWindow; files[i] and filedates[i] describe the same entry, so both arrays must
    /// come from the same path and mask.
    /// </summary>
    public string[] files;
    private string[] filedates;
    private string[] dirs;
    private string[] drives;

    private string activePath;
    private string activeFile;
    private string activeDrive;

    /// <summary>
    /// Folder opened first. Start points it at persistentDataPath on Android, and at
    /// GP.PDFFolderPath or persistentDataPath on iOS.
    /// </summary>
    private string SketchCutPDFFolder = @"C:\SketchCut";

    GlobalParameters GP;
    WindowsManager WM;

    [SerializeField]
    private Button SketchCutB;
    [SerializeField]
    private Button DocsB;
    [SerializeField]
    private Button DownLB;

    // Use this for initialization
    void Start()
    {
        mask = "*.pdf";
        // GP must be set before Localisation, which reads GP.Lng.
        GI = GameObject.Find("GI");
        GP = GI.GetComponent<GlobalParameters>();
        WM = GI.GetComponent<WindowsManager>();
        activePath = GP.PDFFolderPath;
        activeFile = GP.ActiveFile;

        Localisation();
        FileExt.text = ".pdf";
        // Renames this GameObject to "PDFDialog".
        name = "PDFDialog";

        // Android uses app storage as its start folder; DrawWindow also skips folder rows there.
        if(Application.platform == RuntimePlatform.Android)
        {
            SketchCutPDFFolder = Application.persistentDataPath;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)      // проверка наличия папок
        {            
            // With no PDF folder set on iOS, its shortcut button is disabled and app storage is
            // opened instead.
            if (GP.PDFFolderPath == null || GP.PDFFolderPath == string.Empty)  // папка SketchCut
            {
                if (SketchCutB != null)
                {
                    SketchCutB.interactable = false;
                }
                SketchCutPDFFolder = Application.persistentDataPath;
            }
            else
            {
                SketchCutPDFFolder = GP.PDFFolderPath;                
            }

            // A shortcut button is disabled only when its path is missing, so a click never calls
            // DrawWindow with an empty path.
            if (GP.DocumentsFolderPath == null || GP.DocumentsFolderPath == string.Empty)       // папка Документы
            {
                if (DocsB != null)
                {
                    DocsB.interactable = false;
                }
            }

            if (GP.DownloadsFolderPath == null || GP.DownloadsFolderPath == string.Empty)       // Download
            {
                if (DownLB != null)
                {
                    DownLB.interactable = false;
                }
            }
        }

        DrawWindow(SketchCutPDFFolder);
        // Focuses the name field so a file name can be typed at once.
        IF.GetComponent<InputField>().Select();
    }

    /// <summary>
    /// Shows a clicked file's name in the input field without its last extension, e.g.
    /// "plan.v2.pdf" becomes "plan.v2"; a name with no dot is copied unchanged.
    /// </summary>
    public void SelectFile(string name)
    {
        if (name.LastIndexOf(".") != -1)
        {
            IF.GetComponent<InputField>().text = name.Substring(0, name.LastIndexOf("."));
        }
        else
        {
            IF.GetComponent<InputField>().text = name;
        }
    }   // --- SelectFile

    /// <summary>
    /// Lists path and resets the shared selection, so Delete, Share and Open act on nothing until a
    /// row is picked again. GP.ActivePath and activePath both become path.
    /// </summary>
    public void DrawWindow(string path)
    {

        GameObject G;
        int i;

        GP.selected = 0;
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;
        GP.ActivePath = path;

        PathString.text = path;
        activePath = path;

        // Files and dates are read with the same mask, so their indexes line up for the row loop
        // below.
        files = GI.GetComponent<IOScript>().GetFiles(path, mask);
        filedates = GI.GetComponent<IOScript>().GetFilesDates(path, mask);
        // On Android dirs is not refreshed and no folder rows are drawn, so only PDF files show.
        if (Application.platform != RuntimePlatform.Android)        // если не андроид - не ищем папки
        {
            dirs = GI.GetComponent<IOScript>().GetFolders(path);
        }

        int DrawChildCount = FileContainer.transform.childCount;
        // DestroyImmediate removes the child at once, so index 0 always holds the next remaining
        // row; a deferred Destroy would keep returning the same child.
        for (int ii = 0; ii < DrawChildCount; ii++)
        {
            DestroyImmediate(FileContainer.transform.GetChild(0).gameObject);
        }

        if (Application.platform != RuntimePlatform.Android)   // кроме андройда
        {
            // No "up" row at InternalStoragePath, so browsing cannot climb above that root.
            if (!path.Equals(GP.InternalStoragePath))
            {
                G = Instantiate(FolderUPPrefab);
                G.transform.SetParent(FileContainer.transform, false);
                G.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
                G.name = "FolderUp";
            }

            for (i = 0; i < dirs.Length; i++)
            {
                G = Instantiate(FolderPrefab);
                G.transform.SetParent(FileContainer.transform, false);
                G.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
                G.name = "Folder" + i;
                G.GetComponentInChildren<Text>().text = dirs[i];
            }
        }

        for (i = 0; i < files.Length; i++)
        {
            G = Instantiate(FilePrefab);
            G.transform.SetParent(FileContainer.transform, false);
            G.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
            G.name = "File" + i;
            // Find by name gets this new row's text because the earlier rows' texts were already
            // renamed to FileNameRow0, FileNameRow1 and so on; renaming keeps that true for the
            // next row.
            GameObject G2 = GameObject.Find("FileNameText");
            G2.name = "FileNameRow" + i;
            G2.GetComponent<Text>().text = files[i];

            GameObject G3 = GameObject.Find("FileDateText");
            G3.name = "FileDateRow" + i;
            G3.GetComponent<Text>().text = filedates[i];
        }

        // Scrolls the list back to its start after a redraw.
        Scroll_bar.value = 1;
        // Each redraw also resets the toggles to the values stored in GP.
        DrawCheckPanel();
    }

    /// <summary>
    /// Loads the toggles from GP. An edging toggle is greyed out while its parent option is off,
    /// but keeps its stored value.
    /// </summary>
    private void DrawCheckPanel()
    {
        OrderToggle.isOn = GP.PDF_OrderInfo;
        PartsListToggle.isOn = GP.PDF_Parts_List;

        if (GP.PDF_Parts_List)
        {
            EdgingPLToggle.interactable = true;
            EdgingPLToggle.isOn = GP.PDF_Edging_on_Parts_List;
        }
        else
        {
            EdgingPLToggle.interactable = false;
            EdgingPLToggle.isOn = GP.PDF_Edging_on_Parts_List;
        }

        MapsToggle.isOn = GP.PDF_Maps;
        if (GP.PDF_Maps)
        {
            EdgingMapsToggle.interactable = true;
            EdgingMapsToggle.isOn = GP.PDF_Edging_On_Maps;
        }
        else
        {
            EdgingMapsToggle.interactable = false;
            EdgingMapsToggle.isOn = GP.PDF_Edging_On_Maps;
        }
    }

    /// <summary>
    /// Runs when a toggle changes. Turning a parent option off greys its edging toggle and clears
    /// it; turning it on restores the stored edging value.
    /// </summary>
    public void Check_Click()
    {
        if (PartsListToggle.isOn)
        {
            EdgingPLToggle.interactable = true;
            EdgingPLToggle.isOn = GP.PDF_Edging_on_Parts_List;
        }
        else
        {
            EdgingPLToggle.interactable = false;
            EdgingPLToggle.isOn = false;
        }

        if (MapsToggle.isOn)
        {
            EdgingMapsToggle.interactable = true;
            EdgingMapsToggle.isOn = GP.PDF_Edging_On_Maps;
        }
        else
        {
            EdgingMapsToggle.interactable = false;
            EdgingMapsToggle.isOn = false;
        }
    }

    /// <summary>
    /// Writes the toggles to GP. A greyed edging toggle always stores false, whatever it shows.
    /// </summary>
    private void ReadCheck()
    {
        GP.PDF_OrderInfo = OrderToggle.isOn;
        GP.PDF_Parts_List = PartsListToggle.isOn;
        if (EdgingPLToggle.interactable)
        {
            GP.PDF_Edging_on_Parts_List = EdgingPLToggle.isOn;
        }
        else
        {
            GP.PDF_Edging_on_Parts_List = false;
        }

        GP.PDF_Maps = MapsToggle.isOn;
        if (EdgingMapsToggle.interactable)
        {
            GP.PDF_Edging_On_Maps = EdgingMapsToggle.isOn;
        }
        else
        {
            GP.PDF_Edging_On_Maps = false;
        }
    }

    public void MyDocumentsClick()
    {
        DrawWindow(GP.DocumentsFolderPath);
    }

    public void DownloadsClick()
    {
        DrawWindow(GP.DownloadsFolderPath);
    }

    public void DeskTopClick()
    {
        DrawWindow(GP.DeskTopFolder);
    }

    public void SketchCutFolderClick()
    {
        DrawWindow(GP.PDFFolderPath);
    }

    /// <summary>
    /// Fills labels from fixed indexes in GP.Lng. Labels that may be absent from this dialog's
    /// layout are checked for null first; the others must be assigned.
    /// </summary>
    private void Localisation()
    {
        string[] Lng = GP.Lng;

        OKButton.text = Lng[31];
        if (OpenButton!=null)
        {
            OpenButton.text = Lng[24];
        }
        if (ShareButton != null)
        {
            ShareButton.text = Lng[45];
        }
        CancelButton.text = Lng[27];
        if (FoldersString != null)
        {
            FoldersString.text = Lng[55];
        }
        if (DeskTopString != null)
        {
            DeskTopString.text = Lng[56];
        }
        if(DocumentsString != null)
        {
            DocumentsString.text = Lng[57];
        }
        if (DownloadsString != null)
        {
            DownloadsString.text = Lng[58];
        }
        if(DrivesString != null)
        {
            DrivesString.text = Lng[59];
        }
        if(iTunesString!= null)
        {
            iTunesString.text = Lng[144];
        }
        if (AppNameString != null)
        {
           AppNameString.text = "SketchCut PRO";
        }

        FileExt.text = ".pdf";

        WindowTitle.text = Lng[46];

        OrderToggle.GetComponentInChildren<UnityEngine.UI.Text>().text = Lng[130];
        PartsListToggle.GetComponentInChildren<UnityEngine.UI.Text>().text = Lng[127];
        EdgingPLToggle.GetComponentInChildren<UnityEngine.UI.Text>().text = Lng[74];
        MapsToggle.GetComponentInChildren<UnityEngine.UI.Text>().text = Lng[128];
        EdgingMapsToggle.GetComponentInChildren<UnityEngine.UI.Text>().text = Lng[35];



    }

    public void DelButtonClick()
    {
        // Opens the delete window only when GP.selected is above zero; DrawWindow resets it to 0.
        if (GP.selected > 0)
        {
            Instantiate(DeleteFilePrefab);
        }
    }

    public void NewFolderClick()
    {
        Instantiate(NewFolderPrefab);
    }

    /// <summary>
    /// Saves the toggles first, so the export below and any later export use the current choices.
    /// </summary>
    public void SaveClick()
    {

        Debug.Log("Save PDF Click");
        bool SameFile = false;

        ReadCheck();

        // The name is compared with each file name minus its last extension, in any letter case.
        // An empty name never counts as a clash, and writes nothing.
        for(int i=0;i<files.Length;i++)
        {
            if (!IF.GetComponent<InputField>().text.Equals(string.Empty) && IF.GetComponent<InputField>().text.Equals(files[i].Substring(0,files[i].LastIndexOf(".")), System.StringComparison.OrdinalIgnoreCase))
            {
                SameFile = true;
            }
        }

        // On a clash nothing is written here; a confirmation window shows the entered name with
        // ".pdf".
        if (SameFile)
        {
            GameObject Ask = Instantiate(SelectFIlePrefab);
            Ask.GetComponent<SelectWindowScript>().SetMessage(GP.Lng[13],IF.GetComponent<InputField>().text + ".pdf\n" +  GP.Lng[16]);
        }
        else if (!IF.GetComponent<InputField>().text.Equals(string.Empty))
        {
            // ".pdf" is added to the typed name, so typing "order" writes "order.pdf" into
            // activePath.
            string FileName = IF.GetComponent<InputField>().text + ".pdf";
            
            // Without a font path the export is skipped and the status line reports it.
            if (GP.FontFilePath != null)
            {
                // When GP.LNG is "ARM", the export gets the Languages.RUS table in place of
                // GP.Lng.
                if (GP.LNG == "ARM")
                {
                    MyUtils.Export_to_PDF(activePath, FileName, false, GP.PDF_OrderInfo, GP.PDF_Parts_List, GP.PDF_Edging_on_Parts_List, GP.PDF_Maps,
                        GP.PDF_Edging_On_Maps, Languages.RUS, GP.order, GP.FontFilePath);
                }
                else
                {
                    MyUtils.Export_to_PDF(activePath, FileName, false, GP.PDF_OrderInfo, GP.PDF_Parts_List, GP.PDF_Edging_on_Parts_List, GP.PDF_Maps,
                        GP.PDF_Edging_On_Maps, GP.Lng, GP.order, GP.FontFilePath);
                }
            }
            else
            {
                GameObject.Find("StatusString").GetComponent<Text>().text = "Not found font";
            }
            // The redraw runs after the export call, or after the font message when there was
            // none.
            DrawWindow(activePath);
        }
    }   // -------------SaveClick ---------------

    public void ShareClick()
    {
        // Share and Open need a file picked since the last DrawWindow, and build its full path
        // from GP.ActivePath.
        if (GP.SelectedFile != string.Empty && GP.SelectedFile != null)
        {
            new NativeShare().AddFile(Path.Combine(GP.ActivePath,GP.SelectedFile), null).Share();
        }
    }
    public void OpenPDFClick()
    {
        string path = string.Empty;

        if (GP.SelectedFile != string.Empty && GP.SelectedFile != null)
        {
            path = Path.Combine(GP.ActivePath, GP.SelectedFile);
            // Opens the file through its full path with the system's default handler.
            Application.OpenURL(path);
        }

    }

    public void CancelClick()
    {
        // Returns to whichever window WindowsManager recorded as the previous one.
        WM.ChangeWindow(WM.LastWindow);

    }  // CancelClick ---------------


    void OnDestroy()
    {
        // Toggle choices are stored even when the dialog is left with Cancel, and the shared
        // selection is cleared for the next window.
        ReadCheck();
        GP.selected = 0;
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;
    }


}  // PDF_DialogScript
