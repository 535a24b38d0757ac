/*
 * Shows a Unity save-as dialog that lists ".sct" files in a folder and saves the current order
 * under the name typed into an input field. Start gets the shared GlobalParameters from the "GI"
 * object, sets the localized labels and draws the first listing. DrawWindow is the routine every
 * navigation button calls: it resets the selection state held in GP, stores the path there and
 * rebuilds the drive and file rows. Picking a listed file puts its bare name into the input field
 * and shows that file's order in the info panel. SaveClick either raises an overwrite prompt or
 * saves and returns to the file menu.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SaveasDialogScript : MonoBehaviour {


    /// <summary>
    /// files and filedates are parallel arrays filled together in DrawWindow, so index i of each
    /// describes the same file; SaveClick checks files for a name clash.
    /// </summary>
    public string[] files;
    string[] filedates;
    string[] dirs;
    string[] drives;

    string activePath;
    string activeFile;
    string activeDrive;

    /// <summary>
    /// Start replaces this with "*.sct" before the first listing, so "*.*" is never used to list
    /// anything.
    /// </summary>
    string mask = "*.*";
    string SketchCutFolder = @"C:\SketchCut";

   

    private GameObject GI;
    public GameObject IF;
    public GameObject DriveContainer;
    public GameObject FileContainer;

    [SerializeField]
    Text PathString;
    [SerializeField]
    Text OrderST;
    [SerializeField]
    Text OrderS;
    [SerializeField]
    Text MatST;
    [SerializeField]
    Text MatS;
    [SerializeField]
    Text DateST;
    [SerializeField]
    Text DateS;
    [SerializeField]
    Text ThickST;
    [SerializeField]
    Text ThickS;
    [SerializeField]
    Text CountST;
    [SerializeField]
    Text CountS;
    [SerializeField]
    Text SqST;
    [SerializeField]
    Text SqS;
    [SerializeField]
    Text SqUnits;
    [SerializeField]
    Text InfST;
    [SerializeField]
    Text InfS;
    [SerializeField]
    Text WindowTitle;
    [SerializeField]
    Text OKButton;
    [SerializeField]
    Text CancelButton;

    [SerializeField]
    Text FoldersString;
    [SerializeField]
    Text DeskTopString;
    [SerializeField]
    Text DocumentsString;
    [SerializeField]
    Text DownloadsString;
    [SerializeField]
    Text DrivesString;
    [SerializeField]
    Text FileExt;

    [SerializeField]
    GameObject DrivePrefab;
    [SerializeField]
    GameObject FolderPrefab;
    [SerializeField]
    GameObject FilePrefab;
    [SerializeField]
    GameObject FolderUPPrefab;
    [SerializeField]
    GameObject NewFolderPrefab;
    [SerializeField]
    GameObject DeleteFilePrefab;
    [SerializeField]
    GameObject SelectFIlePrefab;

    GlobalParameters GP;





    // Use this for initialization
    void Start () {
        // The mask must be set before DrawWindow so that only ".sct" files are listed, and GP must
        // be looked up before Localisation and DrawWindow, because both read it.
        mask = "*.sct";
        GI = GameObject.Find("GI");
        GP = GI.GetComponent<GlobalParameters>();
        activePath = GP.ActivePath;
        activeFile = GP.ActiveFile;
        Localisation();
        FileExt.text = ".sct";
        DrawWindow(activePath);
        // Nothing is selected yet, so the info panel starts empty.
        DrawInfoPanel(null);
        // Focuses the name field so the user can type a file name at once.
        IF.GetComponent<InputField>().Select();
        gameObject.name = "SaveasFileWindow";
    }

    public void DrawWindow(string path)
    {
        GP.selected = 0; //Сброс не выбранности файла
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;
        // SaveClick combines GP.ActivePath with the typed name, so the save goes into whichever
        // folder is shown here.
        GP.ActivePath = path;
        PathString.text = path;
        activePath = path;
        files = GI.GetComponent<IOScript>().GetFiles(path, mask);
        filedates = GI.GetComponent<IOScript>().GetFilesDates(path, mask);
        dirs = GI.GetComponent<IOScript>().GetFolders(path);
        drives = GI.GetComponent<IOScript>().Get_Drives();

        // The first six children of DriveContainer stay in place; only children from index 6 on
        // are removed. Index 6 is destroyed each time because DestroyImmediate shifts the later
        // children down. For example, 9 children give three removals of index 6.
        int drivesCount = (DriveContainer.transform.childCount);
        for (int i = 6; i < drivesCount; i++)
        {
            DestroyImmediate(DriveContainer.transform.GetChild(6).gameObject);
        }

        for (int i = 0; i < drives.Length; i++)
        {
            GameObject prefabToSpawn = Instantiate(DrivePrefab);
            prefabToSpawn.transform.SetParent(DriveContainer.transform, false);
            prefabToSpawn.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            prefabToSpawn.name = "Drive" + i;

            prefabToSpawn.GetComponentInChildren<Text>().text = drives[i];
        }


        // Removing child 0 once per child empties the container at once, so the new rows are not
        // mixed with the old ones.
        int count = (FileContainer.transform.childCount);
        for (int i = 0; i < count; i++)
        {
            DestroyImmediate(FileContainer.transform.GetChild(0).gameObject);
        }


        // For a root such as "C:\", GetPathRoot returns the path itself, so no folder-up row is
        // added there.
        if (!path.Equals(Path.GetPathRoot(path)))
        {
            GameObject prefabToSpawn = Instantiate(FolderUPPrefab);
            prefabToSpawn.transform.SetParent(FileContainer.transform, false);
            prefabToSpawn.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            prefabToSpawn.name = "FolderUp";
        }

        for (int i = 0; i < dirs.Length; i++)
        {
            GameObject prefabToSpawn = Instantiate(FolderPrefab);
            prefabToSpawn.transform.SetParent(FileContainer.transform, false);
            prefabToSpawn.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            prefabToSpawn.name = "Folder" + i;

            prefabToSpawn.GetComponentInChildren<Text>().text = dirs[i];
        }




        for (int i = 0; i < files.Length; i++)
        {
            GameObject prefabToSpawn = Instantiate(FilePrefab);
            prefabToSpawn.transform.SetParent(FileContainer.transform, false);
            prefabToSpawn.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            prefabToSpawn.name = "File" + i;

            // Find locates the text of the row just spawned by its template name, and renaming it
            // with the index stops the next pass from finding the same object. This depends on no
            // other active object still being named "FileNameText".
            GameObject FileNameText = GameObject.Find("FileNameText");
            FileNameText.name = "FileNameRow" + i;
            FileNameText.GetComponent<Text>().text = files[i];

            GameObject FileDateText = GameObject.Find("FileDateText");
            FileDateText.name = "FileDateRow" + i;
            FileDateText.GetComponent<Text>().text = filedates[i];
        }
    }


    public void DrawInfoPanel(Order o)
    {
        if (o == null)
        {
            OrderS.text = string.Empty;
            MatS.text = string.Empty;
            DateS.text = string.Empty;
            ThickS.text = string.Empty;
            CountS.text = string.Empty;
            SqS.text = string.Empty;
            SqUnits.text = string.Empty;
            InfS.text = string.Empty;
        }
        else
        {
            OrderS.text = o._Order;
            MatS.text = o.Material;
            DateS.text = o.Date;
            ThickS.text = o.Thickness;
            CountS.text = string.Empty + MyUtils.GetPartsCount(o);
            // The units come from the current GP.order, not from o. The parts area is converted to
            // square metres or to square feet, and the label is taken from Lng 81 or 82 to match.
            if (GP.order.parameters.Units == Constants.UNITS_MM)
            {
                SqS.text = string.Empty + MyUtils.GetSq_in_KV_M(MyUtils.GetPartsSq(o).ToString());
                SqUnits.text = GP.Lng[81];
            }
            else
            {
                SqS.text = string.Empty + MyUtils.GetSq_in_SQ_Feets(MyUtils.GetPartsSq(o).ToString());
                SqUnits.text = GP.Lng[82];
            }

            InfS.text = o.Info;
        }
    }

    public void MyDocumentsClick()
    {
        string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        DrawWindow(path);
    }

    public void DownloadsClick()
    {
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).Substring(0, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).LastIndexOf("\\")), "Downloads");
        DrawWindow(path);
    }

    public void DeskTopClick()
    {
        string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        DrawWindow(path);
    }

    public void SketchCutFolderClick()
    {
        DrawWindow(SketchCutFolder);
    }


    void Localisation()
    {
        string[] Lng = GP.Lng;
        OrderST.text = Lng[60];
        MatST.text = Lng[61];
        DateST.text = Lng[63];
        ThickST.text = Lng[62];
        CountST.text = Lng[79];
        SqST.text = Lng[80];
        // This sets the square-metre label as a default, but DrawInfoPanel(null) in Start clears
        // it straight after.
        SqUnits.text = Lng[81];
        InfST.text = Lng[65];

        WindowTitle.text = Lng[4];
        OKButton.text = Lng[31];
        CancelButton.text = Lng[9];

        FoldersString.text = Lng[55];
        DeskTopString.text = Lng[56];
        DocumentsString.text = Lng[57];
        DownloadsString.text = Lng[58];
        DrivesString.text = Lng[59];
        FileExt.text = ".sct";
    }

    //------------------------------------------
    //---Кнопки


    public void DelButtonClick()
    {
        // The delete dialog opens only while GP.selected shows that an entry is selected.
        if (GP.selected > 0)
        {
            Instantiate(DeleteFilePrefab);
        }
    }

    public void NewFolderClick()
    {
        Instantiate(NewFolderPrefab);
    }


    public void SaveClick()
    {

        bool exist = false;

        // Listed files are compared with their extension removed, because the input field holds
        // only the bare name and ".sct" is appended on save, and in any letter case, which the
        // device's storage does not tell apart. The loop runs over every file without stopping at
        // the first match.
        for (int i = 0; i < files.Length; i++)
        {
            // An empty name never counts as an existing file, and is not saved. A listed name with
            // no dot would give LastIndexOf -1 and make Substring throw.
            if (!IF.GetComponent<InputField>().text.Equals(string.Empty) && IF.GetComponent<InputField>().text.Equals(files[i].Substring(0, files[i].LastIndexOf(".")), StringComparison.OrdinalIgnoreCase))
            {
                exist = true;
            }
        }


        // When the name already exists, this method only shows the confirmation window and does
        // not save anything itself.
        if (exist)
        {
            GameObject prefabToSpawn = Instantiate(SelectFIlePrefab);
            prefabToSpawn.GetComponent<SelectWindowScript>().SetMessage("Warning!", "The file: \n" + IF.GetComponent<InputField>().text + ".sct\nwill be overwrited.");
        }
        else if (!IF.GetComponent<InputField>().text.Equals(string.Empty))
        {
            // ActiveFile is set before SaveFile, and the full path is built from GP.ActivePath,
            // which DrawWindow keeps equal to the folder on screen.
            GP.ActiveFile = IF.GetComponent<InputField>().text + ".sct";
            GI.GetComponent<IOScript>().SaveFile(Path.Combine(GP.ActivePath, GP.ActiveFile));

            // The main window's active-file label is updated by name lookup, so an object named
            // "ActiveFileNameText" must exist in the scene.
            GameObject ActiveFileNameText = GameObject.Find("ActiveFileNameText");
            ActiveFileNameText.GetComponent<Text>().text = GP.ActiveFile;

            // Showing the file menu uses the WindowsManager found on GP's GameObject, the same as
            // CancelClick.
            GP.GetComponent<WindowsManager>().ShowWindow(Constants.FILE_MENU);
        }

    }

    public void CancelClick()
    {
        Debug.Log("CancelClick");
        GP.GetComponent<WindowsManager>().ShowWindow(Constants.FILE_MENU);
    }


    //---File selection

    public void SelectFile(string name)
    {
        // Only the last extension is removed, so "plan.v2.sct" becomes "plan.v2"; a name with no
        // dot is used whole.
        if(name.LastIndexOf(".")!=-1)
        {
            IF.GetComponent<InputField>().text = name.Substring(0, name.LastIndexOf("."));
        }
        else
        {
            IF.GetComponent<InputField>().text = name;
        }
       
        // The file is read from activePath, which DrawWindow keeps equal to GP.ActivePath, so the
        // preview and a later save refer to the same folder.
        Order o = GI.GetComponent<IOScript>().readFile(Path.Combine(activePath, name));
        Debug.Log(GI.GetComponent<IOScript>().PrintOrder(o));
        DrawInfoPanel(o);
    }


    private void OnDestroy()
    {
        // Clearing the selection when the window is destroyed stops a stale selected file or
        // folder from carrying over into other windows that read GP.
        GP.selected = 0; //Сброс не выбранности файла
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;
    }

}
