/*
 * Runs a file-open window that lists drives, folders and .sct files for a path and shows summary
 * data from an order file. Start reads GP's active path and file, sets the label texts and draws
 * the listing. DrawWindow resets GP's selection fields and rebuilds both containers from IOScript
 * results, and the shortcut buttons compute a path and pass it to DrawWindow. SelectFile reads a
 * file into an Order for DrawInfoPanel. OpenClick reads GP.SelectedFile into GP.order and switches
 * to the settings window, writing any failure to the StatusString text.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class OpenDialogScript : MonoBehaviour {
    public GameObject OpenWindow,DriveContainer,FileContainer;
    [SerializeField]
    private Text PathString,OrderST,OrderS,MatST,MatS,DateST,DateS,ThickST,ThickS,CountST,CountS,SqST,SqS,SqUnits,InfST,InfS,WindowTitle,OKButton,CancelButton,FoldersString,DeskTopString,DocumentsString,DownloadsString,DrivesString;
    [SerializeField]
    private GameObject DrivePrefab,FolderPrefab,FilePrefab,FolderUPPrefab,NewFolderPrefab,DeleteFilePrefab;
    public string[] files;
    private string[] filedates,dirs,drives;
    private string activePath,activeFile,activeDrive;
    private GameObject GI;
    private GlobalParameters GP;
    string mask = "*.*";
    string SketchCutFolder = @"C:\SketchCut";
  
    void Start () {
        // Replaces the all-files default so that only .sct files are listed.
        mask = "*.sct";
        
        GI = GameObject.Find("GI");
        GP = GI.GetComponent<GlobalParameters>();
        activePath = GP.ActivePath;
        activeFile = GP.ActiveFile;
        Localisation();
        DrawWindow(activePath);
        DrawInfoPanel(null);
	}

    public void DrawWindow(string path)
    {
        // Clearing the selection on each redraw stops a name chosen in the previous folder from
        // being opened or deleted under the new path.
        GP.selected = 0;
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;
        GP.ActivePath = path;
        PathString.text = path;
        activePath = path;
        files =      GI.GetComponent<IOScript>().GetFiles(path, mask);
        filedates =  GI.GetComponent<IOScript>().GetFilesDates(path, mask);
        dirs =       GI.GetComponent<IOScript>().GetFolders(path);
        drives =     GI.GetComponent<IOScript>().Get_Drives();
        int childCount = DriveContainer.transform.childCount;
        // The first six children of DriveContainer are kept. Destroying index 6 every pass works
        // because DestroyImmediate moves the next child down. With 9 children, GetChild(6) is
        // removed three times.
        for (int i = 6; i < childCount; i++) DestroyImmediate(DriveContainer.transform.GetChild(6).gameObject);
        for(int i=0;i<drives.Length;i++)
        {
            GameObject newDrv = Instantiate(DrivePrefab);
            newDrv.transform.SetParent(DriveContainer.transform, false);
            newDrv.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            newDrv.name = "Drive" + i;
	        newDrv.GetComponentInChildren<Text>().text=drives[i];
        }

        childCount = FileContainer.transform.childCount;
        // All file rows are removed the same way, by repeatedly destroying child 0.
        for (int i = 0; i < childCount; i++) DestroyImmediate(FileContainer.transform.GetChild(0).gameObject);
        // The up entry is added only below a root. For C:\, GetPathRoot returns C:\, so no up
        // entry is drawn.
        if (path.Equals( Path.GetPathRoot(path))==false)
        {
            GameObject newFld = Instantiate(FolderUPPrefab);
            newFld.transform.SetParent(FileContainer.transform, false);
            newFld.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            newFld.name = "FolderUp";
        }
        for (int i = 0; i < dirs.Length; i++)
        {
            GameObject newFld = Instantiate(FolderPrefab);
            newFld.transform.SetParent(FileContainer.transform, false);
            newFld.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            newFld.name = "Folder"+i;
	        newFld.GetComponentInChildren<Text>().text=dirs[i];
        }
        for (int i = 0; i < files.Length; i++)
        {
            GameObject newfl = Instantiate(FilePrefab);
            newfl.transform.SetParent(FileContainer.transform, false);
            newfl.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            newfl.name = "File" + i;
            // Finds the new row's name and date Text objects by name and renames them at once, so
            // the next pass's Find does not return them again. filedates must be at least as long
            // as files.
            GameObject nameText = GameObject.Find("FileNameText");
            nameText.name = "FileNameRow" + i;
	        nameText.GetComponent<Text>().text=files[i];
            GameObject dateText = GameObject.Find("FileDateText");
            dateText.name = "FileDateRow" + i;
            dateText.GetComponent<Text>().text = filedates[i];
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
            // The units come from the loaded GP.order, not from o. Square metres are shown for
            // millimetre units and square feet for any other units.
            if(GP.order.parameters.Units==Constants.UNITS_MM)
            {
                SqS.text = string.Empty + MyUtils.GetSq_in_KV_M(MyUtils.GetPartsSq(o).ToString()); SqUnits.text = GP.Lng[81];
            }
            else
            {
                SqS.text = string.Empty + MyUtils.GetSq_in_SQ_Feets(MyUtils.GetPartsSq(o).ToString()); SqUnits.text = GP.Lng[82];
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
        // Cuts the Documents path at its last backslash, which gives its parent folder, and
        // appends Downloads. For example, C:\Users\X\Documents becomes C:\Users\X\Downloads.
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).Substring(0, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).LastIndexOf(@"\")),"Downloads");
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
    private void Localisation()
    {
        string[] s = GP.Lng;
        OrderST.text = s[60];
        MatST.text = s[61];
        DateST.text = s[63];
        ThickST.text = s[62];
        CountST.text = s[79];
        SqST.text = s[80];
        SqUnits.text = s[81];
        InfST.text = s[65];
        WindowTitle.text = s[5];
        OKButton.text = s[24];
        CancelButton.text = s[9];
        FoldersString.text = s[55];
        DeskTopString.text = s[56];
        DocumentsString.text = s[57];
        DownloadsString.text = s[58];
        DrivesString.text = s[59];
    }
    public void DelButtonClick()
    {
        // The delete prompt is created only when GP.selected is positive.
        if (GP.selected > 0)
        {
            Instantiate(DeleteFilePrefab);
        }
    }
    public void NewFolderClick()
    {
        Instantiate(NewFolderPrefab);
    }
    public void OpenClick()
    {
        Text status = GameObject.Find("StatusString").GetComponent<Text>();
        Debug.Log("OpenClick");
        // Message 90 is shown when nothing is selected, and message 91 when readFile returns null.
        if (GP.SelectedFile != String.Empty && GP.SelectedFile != null)
        {
            Order o = GI.GetComponent<IOScript>().readFile(Path.Combine(GP.ActivePath, GP.SelectedFile));
            if (o != null)
            {
                GP.order = o;
                // The order and ActiveFile change only after a successful read, so a failed open
                // leaves the current order as it was.
                GP.ActiveFile = GP.SelectedFile;
                GameObject.Find("ActiveFileNameText").GetComponent<Text>().text = GP.ActiveFile;
                GP.GetComponent<WindowsManager>().ShowWindow(Constants.SETTINGS_WINDOW);
            }
            else status.text = GP.Lng[91];
        }
        else status.text = GP.Lng[90];
    }
    public void CancelClick()
    {
        // Clears the same selection fields as DrawWindow before returning to the file menu.
        GP.selected = 0;
        GP.SelectedFile = string.Empty;
        GP.SelectedFolder = string.Empty;
        Debug.Log("CancelClick");
        GP.GetComponent<WindowsManager>().ShowWindow(Constants.FILE_MENU);
    }
    public void SelectFile(string name)
    {
        Debug.Log("OFD select file " + activePath);
        // Uses GP.ActivePath, which DrawWindow keeps equal to activePath. A null result clears the
        // info panel.
        Order o = GI.GetComponent<IOScript>().readFile(Path.Combine(GP.ActivePath,name));
        DrawInfoPanel(o);
    }
    void OnDestroy()
    {
        
    }
}
