/*
 * One file browser serves three dialogs (new file, open file and save as) and picks titles, input
 * behaviour and the OK action by WindowsManager.ActiveWindow. DrawWindow lists a folder's files
 * matching the mask, plus its subfolders off iOS, as prefab rows. It also records the folder in
 * GlobalParameters.ActivePath, which OpenClick, ShareClick and SelectFile later combine with file
 * names. SelectFile copies a given name into the input field and shows the parsed order in the
 * info panel through DrawInfoPanel. Selection state lives in GlobalParameters and is cleared on
 * every redraw and when the dialog is destroyed.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class NewDialogScript : MonoBehaviour {

    GameObject GI;
   
    /// <summary>
    /// IF holds the name InputField, whose text is treated as the file name without the .sct
    /// extension.
    /// </summary>
    public GameObject IF, DriveContainer, FileContainer;

    [SerializeField] Button SketchCutB,DocsB,DownLB; 

    [SerializeField] Text PathString,
                        OrderST, OrderS,
                        MatST, MatS,
                        DateST, DateS,
                        ThickST, ThickS,                        
                        CountST, CountS,
                        SqST, SqS, SqUnits,
                        InfST, InfS,
                        WindowTitle, OKButton, CancelButton, FoldersString, DeskTopString,DocumentsString, DownloadsString, DrivesString, FileExt,
                        ShareButton,iTunesString,AppNameString;
    [SerializeField] GameObject DrivePrefab, FolderPrefab, FilePrefab, FolderUPPrefab,NewFolderPrefab,DeleteFilePrefab,SelectFIlePrefab;

    /// <summary>
    /// Names listed by the last DrawWindow, which OpenClick checks typed names against. filedates
    /// must be parallel to this array, since DrawWindow reads filedates[i] for each file index.
    /// </summary>
    public string[] files;
    string[] filedates, dirs, drives;
    string activePath, activeFile, activeDrive;

    GlobalParameters GP;
    WindowsManager WM;


    /// <summary>
    /// Start sets this to the .sct mask before its first DrawWindow call.
    /// </summary>
    string mask = "*.*";

    string SketchCutFolder = @"C:\SketchCut";

    // Use this for initialization
    void Start () {
        mask = "*.sct";

        GI = GameObject.Find("GI");
        GP = GI.GetComponent<GlobalParameters>();
        WM = GI.GetComponent<WindowsManager>();

        activePath = GP.ActivePath;
        activeFile = GP.ActiveFile;
        

        // Localisation switches on WM.ActiveWindow, so WM and GP must be assigned before this
        // call.
        Localisation();
        FileExt.text = ".sct";

        // On iPhone the listing starts in the app's persistent data folder instead of the
        // remembered ActivePath.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DrawWindow(Application.persistentDataPath);
        }
        else
        {
            DrawWindow(activePath);
        }
        // The info panel starts blank and fills only when SelectFile parses a file.
        DrawInfoPanel(null);
        name = "NewFileDialog";

        // The new and save-as dialogs take typing. The open dialog locks the field, so its text
        // only comes from SelectFile.
        switch (WM.ActiveWindow)
        {
            case Constants.NEW_FILE_DIALOG:
                IF.GetComponent<InputField>().Select();
                break;
            case Constants.OPEN_FILE_DIALOG:
                IF.GetComponent<InputField>().interactable = false;
                break;
            case Constants.SAVE_AS_FILE_DIALOG:
                IF.GetComponent<InputField>().Select();
                break;
        }

        // On Android, each shortcut button whose folder path in GP is null or empty is disabled,
        // so that button never calls its handler with an empty path.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GP.SketchCutFolderPath == null || GP.SketchCutFolderPath == string.Empty)
            {
                SketchCutB.interactable = false;
            }
            else
            {
                SketchCutFolder = GP.SketchCutFolderPath;
            }

            if (GP.DocumentsFolderPath == null || GP.DocumentsFolderPath == string.Empty)
            {
                DocsB.interactable = false;
            }

            if (GP.DownloadsFolderPath == null || GP.DownloadsFolderPath == string.Empty)
            {
                DownLB.interactable = false;
            }
        }
    }

    //should set ActivePath ActPath
    public void DrawWindow(string path)
    {
        // clear selection
        GP.selected = 0;
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;

        // From here on, ActivePath and activePath both name the shown folder that later file
        // operations combine names with.
        GP.ActivePath = path;
        PathString.text = path;
        activePath = path;


        files = GI.GetComponent<IOScript>().GetFiles(path, mask);
        filedates = GI.GetComponent<IOScript>().GetFilesDates(path, mask);

        // Subfolders are fetched only off iPhone, and dirs is read only inside the matching branch
        // below.
        if (Application.platform != RuntimePlatform.IPhonePlayer )
       
        {

            dirs = GI.GetComponent<IOScript>().GetFolders(path);



        }

        // clear old dynamic items
        int items = FileContainer.transform.childCount;
        // The child count is taken first and child 0 is removed on each pass. DestroyImmediate
        // takes it out of the hierarchy at once, so each pass reaches the next child; a deferred
        // Destroy would leave child 0 in place and the loop would hit the same object every time.
        for (int i = 0; i < items; i++)
        {
            GameObject.DestroyImmediate(FileContainer.transform.GetChild(0).gameObject);
        }

        // if not in root - add folder up
        // if iOS - dont add folder up
        if (Application.platform != RuntimePlatform.IPhonePlayer )
        {
            // This is an exact string comparison: the up entry is left out only when path equals
            // InternalStoragePath character for character.
            if (!path.Equals( GP.InternalStoragePath))
            {

                GameObject folderup = Instantiate(FolderUPPrefab);
                folderup.transform.SetParent(FileContainer.transform, false);
                folderup.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                folderup.name = "FolderUp";
            }
            for (int i = 0; i < dirs.Length; i++)
            {
                GameObject folder = Instantiate(FolderPrefab);
                folder.transform.SetParent(FileContainer.transform, false);
                folder.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                folder.name = "Folder" + i;
                folder.GetComponentInChildren<Text>().text = dirs[i];
            }
        }
        
        for (int i = 0; i < files.Length; i++)
        {
            GameObject file = Instantiate(FilePrefab);
            file.transform.SetParent(FileContainer.transform, false);
            file.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            file.name = "File" + i;
            // GameObject.Find searches the whole scene by name, so each new row's text children
            // are renamed right away. Once row 0's texts are renamed FileNameRow0 and
            // FileDateRow0, the Find for row 1 no longer returns them. Skipping a rename would let
            // later rows overwrite an earlier row's text.
            GameObject Name = GameObject.Find("FileNameText");
            Name.name = "FileNameRow" + i;
            Name.gameObject.GetComponent<Text>().text = files[i];

            GameObject Date = GameObject.Find("FileDateText");
            Date.name = "FileDateRow" + i;
            Date.gameObject.GetComponent<Text>().text = filedates[i];

        }
        
    }

    // draw info by Order o
    // if ==null - draw empty
    public void DrawInfoPanel( Order o)
    {
        // The status line is cleared on every call, with or without an order.
        GameObject.Find("StatusString").GetComponent<Text>().text = string.Empty;

        // A null order, such as SelectFile passes when readFile gives null, blanks every value.
        // Each label is written only when assigned in the inspector.
        if (o == null)
        {
            if (OrderST != null)
            {
                OrderS.text = string.Empty;
            }

            if (MatS != null)
            {
                MatS.text = string.Empty;
            }

            if (DateS != null)
            {
                DateS.text = string.Empty;
            }

            if (ThickS != null)
            {
                ThickS.text = string.Empty;
            }

            if (CountS != null)
            {
                CountS.text = string.Empty;
            }

            if (SqS != null)
            {
                SqS.text = string.Empty;
            }

            if (SqUnits != null)
            {
                SqUnits.text = string.Empty;
            }

            if (InfS != null)
            {
                InfS.text = string.Empty;
            }
        }
        else
        {
            if (OrderST != null)
            {
                OrderS.text = o._Order;
            }

            if (MatS != null)
            {
                MatS.text = o.Material;
            }

            if (DateS != null)
            {
                DateS.text = o.Date;
            }

            if (ThickS != null)
            {
                ThickS.text = o.Thickness;
            }

            if (CountS != null)
            {
                CountS.text = string.Empty + MyUtils.GetPartsCount(o);
            }

            // The unit choice comes from the order loaded in GP, not from o. Millimetres give
            // square metres labelled with entry 81; any other units give square feet with entry
            // 82.
            if (GP.order.parameters.Units==Constants.UNITS_MM)
            {
                if (SqS != null)
                {
                    SqS.text = string.Empty + MyUtils.GetSq_in_KV_M(MyUtils.GetPartsSq(o).ToString());
                }
                if (SqUnits != null)
                {
                    SqUnits.text = GP.Lng[81];
                }
            }

            else
            {
                if (SqS != null)
                {
                    SqS.text = string.Empty + MyUtils.GetSq_in_SQ_Feets(MyUtils.GetPartsSq(o).ToString());
                }
                if (SqUnits != null)
                {
                    SqUnits.text = GP.Lng[82];
                }
            }

            if (InfS != null)
            {
                InfS.text = o.Info;
            }

        }
                

    }

    /// <summary>
    /// Each shortcut just redraws the list at a folder path held in GlobalParameters, which also
    /// becomes ActivePath.
    /// </summary>
    public void  MyDocumentsClick()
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
        DrawWindow(GP.SketchCutFolderPath);
    }

    /// <summary>
    /// Optional labels are null-checked. CancelButton, FileExt, WindowTitle and OKButton are
    /// written without a check and must be assigned.
    /// </summary>
    void Localisation()
    {
        string[] local = GP.Lng;


        if (OrderST != null)
        {
            OrderST.text = local[60];
        }

        if(MatST != null)
        {
            MatST.text = local[61];
        }

        if (DateST != null)
        {
            DateST.text = local[63];
        }

        if (ThickST != null)
        {
            ThickST.text = local[62];
        }

        if (CountST != null)
        {
            CountST.text = local[79];
        }

        if (SqST != null)
        {
            SqST.text = local[80];
        }

        if (SqUnits != null)
        {
            SqUnits.text = local[81];
        }

        if (InfST != null)
        {
            InfST.text = local[65];
        }

        if(ShareButton != null)
        {
            ShareButton.text = local[45];
        }
        
        CancelButton.text = local[9];


        if(FoldersString != null)
        {
            FoldersString.text = local[55];
        }

        if (DeskTopString != null)
        {
            DeskTopString.text = local[56];
        }

        if (DocumentsString != null)
        {
            DocumentsString.text = local[57];
        }

        if(DownloadsString != null)
        {
            DownloadsString.text = local[58];
        }

        if (DrivesString != null)
        {
            DrivesString.text = local[59];
        }

        if (iTunesString != null)
        {
            iTunesString.text = local[144];
        }

        if (AppNameString != null)
        {
            // The app name is a fixed string and does not come from the language table.
            AppNameString.text = "SketchCut PRO";
        }

            FileExt.text = ".sct";

        // Title and OK text depend on the dialog: new uses entries 1 and 21, open uses 5 and 24,
        // and save as uses 4 and 31. Entries 1, 5, 4 and 31 are the same ones MenuScript puts on
        // NP_TExt, OP_Text, SPas_Text and SP_Text.
        switch (WM.ActiveWindow) 
        {
            case Constants.NEW_FILE_DIALOG:
                WindowTitle.text = local[1];
                OKButton.text = local[21];
                break;
            case Constants.OPEN_FILE_DIALOG:
                WindowTitle.text = local[5];
                OKButton.text = local[24];
                break;
            case Constants.SAVE_AS_FILE_DIALOG:
                WindowTitle.text = local[4];
                OKButton.text = local[31];
                break;
        }
    }


    public void DelButtonClick()
    {
        // The delete prompt opens only when GP.selected is above zero, and DrawWindow resets it to
        // 0.
        if(GP.selected > 0)
        {
            Instantiate(DeleteFilePrefab);
        }
    }

    public void NewFolderClick()
    {
        Instantiate(NewFolderPrefab);
    }

    public void ShareClick()
    {
        // Shares the selected file from the shown folder, and only when a file name is selected.
        if(GP.SelectedFile != string.Empty && GP.SelectedFile != null)
        {
            new NativeShare().AddFile(Path.Combine(GP.ActivePath, GP.SelectedFile), null).Share();
        }
    }

    public void OpenClick()
    {
        // The branch is picked by WM.ActiveWindow, and any other window value makes OK do nothing.
        switch (WM.ActiveWindow) 
        {

            case Constants.NEW_FILE_DIALOG:
                // check if file exist
                bool exist = false;

                // The loop does not stop at the first hit. Each listed name must contain a dot,
                // because Substring with the -1 from LastIndexOf would throw.
                for (int i = 0; i < files.Length; i++)
                {
                    // A name matches when it equals a listed file without its extension in any
                    // letter case, e.g. "kitchen" matches "Kitchen.sct", as the device's storage
                    // takes them for one file; an empty name never matches, and starts nothing.
                    if (!IF.GetComponent<InputField>().text.Equals(string.Empty) && IF.GetComponent<InputField>().text.Equals(files[i].Substring(0, files[i].LastIndexOf(".")), System.StringComparison.OrdinalIgnoreCase))
                    {
                        exist = true;   
                    }
                }

                // On a clash the select window shows message 13, then the name plus .sct, then
                // message 16, and no order is started. An empty name falls through both branches
                // and nothing happens.
                if (exist)
                {
                    GameObject SF = Instantiate(SelectFIlePrefab);
                    SF.GetComponent<SelectWindowScript>().SetMessage(GP.Lng[13], IF.GetComponent<InputField>().text + ".sct" + "\n"+GP.Lng[16]);
                }
                else if (!IF.GetComponent<InputField>().text.Equals(string.Empty))
                {
                    // The new order is created in the shown folder with .sct added, so "kitchen"
                    // becomes kitchen.sct, and the settings window opens next.
                    GP.StartNewOrder(activePath, IF.GetComponent<InputField>().text + ".sct");
                    GP.ActivePath = activePath;
                    WM.ShowWindow(Constants.SETTINGS_WINDOW);
                }
                
                break;
            case Constants.OPEN_FILE_DIALOG:
                // opening existing

                Text status = GameObject.Find("StatusString").GetComponent<Text>();
                status.text = string.Empty;

                Debug.Log("OpenClick");

                
                // Without a selected file, OK only clears the status line.
                if (GP.SelectedFile != string.Empty && GP.SelectedFile != null)
                {
                    Order order = GI.GetComponent<IOScript>().readFile(Path.Combine(GP.ActivePath,GP.SelectedFile));
                    if(order != null)
                    {
                        // ChangeUnits gets the read order's units before GP.order is replaced, so
                        // it runs while GP still holds the previous order.
                        GP.ChangeUnits(order.parameters.Units);
                        GP.order = order;
                        GP.ActiveFile = GP.SelectedFile;
                        GameObject.Find("ActiveFileNameText").GetComponent<Text>().text = GP.ActiveFile;
                        //open Sketch Window
                        WM.ShowWindow(Constants.SETTINGS_WINDOW);
                    }
                    else
                    {
                        // A null result from readFile is reported in the status line as entry 18
                        // followed by "!", and the dialog stays open.
                        status.text = GP.Lng[18] + "!";
                    }   
                }
                break;

            case Constants.SAVE_AS_FILE_DIALOG:
                // Save As
                bool exist2 = false;

                // This is the same name clash test as the new-file branch. On a clash this branch
                // only shows the message window and saves nothing.
                for (int i = 0; i < files.Length; i++)
                {
                    if (!IF.GetComponent<InputField>().text.Equals(string.Empty) && IF.GetComponent<InputField>().text.Equals(files[i].Substring(0, files[i].LastIndexOf(".")), System.StringComparison.OrdinalIgnoreCase))
                    {
                        exist2 = true;
                    }
                }

                if (exist2)
                {
                    GameObject SF = Instantiate(SelectFIlePrefab);
                    SF.GetComponent<SelectWindowScript>().SetMessage(GP.Lng[13], IF.GetComponent<InputField>().text + ".sct" + "\n" + GP.Lng[16]);
                }
                else if (!IF.GetComponent<InputField>().text.Equals(string.Empty))
                {
                    //do save
                    GP.ActiveFile = IF.GetComponent<InputField>().text + ".sct";
                    // The save path is built from ActivePath and the ActiveFile just set, so
                    // typing plan saves plan.sct in the shown folder. Afterwards the window shown
                    // before the dialog returns.
                    GI.GetComponent<IOScript>().SaveFile(Path.Combine(GP.ActivePath, GP.ActiveFile));
                    GameObject.Find("ActiveFileNameText").GetComponent<Text>().text = GP.ActiveFile;
                    WM.ShowWindow(WM.LastWindow);
                }
                
                
                break; 
        }

        
        


    }

    public void CancelClick()
    {
        Debug.Log("NFD Cancel Click " + WM.ActiveWindow);
        // New and save-as go back to whatever window was shown before, while open always returns
        // to the file menu.
        switch (WM.ActiveWindow) 
        {
            case Constants.NEW_FILE_DIALOG:
                WM.ShowWindow(WM.LastWindow);
                break;
            case Constants.OPEN_FILE_DIALOG:
                WM.ShowWindow(Constants.FILE_MENU);
                break;
            case Constants.SAVE_AS_FILE_DIALOG:
                WM.ShowWindow(WM.LastWindow);
                break;
        }
    }

    public void SelectFile(string name)
    {   
        // The field gets the name up to its last dot, so plan.v2.sct gives plan.v2. A name with no
        // dot is copied whole.
        if(name.LastIndexOf(".") != -1)
        {
            IF.GetComponent<InputField>().text = name.Substring(0,name.LastIndexOf("."));
        }
        else
        {
            IF.GetComponent<InputField>().text = name;
        }

        // parsing file for Order and drawing info
        Order order = GI.GetComponent<IOScript>().readFile(Path.Combine(activePath,name));
        // Reads from activePath, the folder of the last DrawWindow. If readFile gives null, the
        // panel is blanked through DrawInfoPanel's null branch.
        DrawInfoPanel(order);

    }

    private void OnDestroy()
    {        
        // Clears the GP selection so a later screen does not see the file or folder picked in this
        // dialog.
        GP.selected = 0;
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;
    }

}
