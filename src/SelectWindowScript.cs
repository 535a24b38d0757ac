using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Менеджер окон выбора да/нет
/// </summary>
public class SelectWindowScript : MonoBehaviour 
{
	public Text Title;
	public Text Message;
	public Text OK;
	public Text Cancel;
	private GlobalParameters GP;
	private WindowsManager WM;
	void Start () 
	{
		gameObject.transform.SetParent(GameObject.Find ("Canvas").transform, false);
		gameObject.GetComponent<RectTransform> ().localPosition = GameObject.Find ("Fon").GetComponent<RectTransform> ().localPosition;
		GP = GameObject.Find ("GI").GetComponent<GlobalParameters> ();
		WM = GameObject.Find ("GI").GetComponent<WindowsManager> ();
		Localization ();
	}

	/// <summary>
	/// прописывает заголовок и сообщение окна
	/// </summary>
	/// <param name="title">заголовок</param>
	/// <param name="message">сообщение</param>
	public void SetMessage(string title, string message){
		Title.text = title;
		Message.text = message;
	}

	/// <summary>
	/// Локализует текстовые значения.
	/// </summary>
	private void Localization(){
		string[] language = GP.Lng;
		OK.text = language [10];
		Cancel.text = language [9];
	}

	/// <summary>
	/// Обработчик нажатия ОК кнопки.
	/// </summary>
	public void OKClick(){
		// The action depends on which window opened this dialog; for any window not listed, OK
		// just closes it.
		switch (WM.ActiveWindow) {
			case Constants.NEW_FILE_DIALOG: //create
				GameObject fileNameInputField = GameObject.Find ("NewFileInputField");
				// The ".sct" extension is always appended to the typed name.
				string fileName = fileNameInputField.GetComponent<InputField> ().text + ".sct";
				GP.StartNewOrder(GP.ActivePath, fileName);
				WM.ShowWindow (Constants.SETTINGS_WINDOW);
				break;
			case Constants.SAVE_AS_FILE_DIALOG: //save as
				GameObject SaveAsFileNameInputField = GameObject.Find ("NewFileInputField");
				string SaveAsFileName = SaveAsFileNameInputField.GetComponent<InputField> ().text + ".sct";
				GameObject.Find ("GI").GetComponent<IOScript> ().SaveFile (Path.Combine (GP.ActivePath, SaveAsFileName));
				Debug.Log("Save as ok");
				// The saved file becomes the open one, so later saves and the caption follow it.
				GP.ActiveFile = SaveAsFileName;
				GameObject.Find ("ActiveFileNameText").GetComponent<Text>().text = GP.ActiveFile;
				WM.ShowWindow (WM.LastWindow);
				break;
			case Constants.PARTS_WINDOW://закрытие без выполнения
				GameObject.Find ("PartsWindow").GetComponent<PartsWindowScript> ().ReadParts();
				break;
		    case Constants.EXPORT_PDF_DIALOG: //export to PDF
				GameObject PDFFileName_IF = GameObject.Find ("PDFFileInputField");
				string PDFFileName = PDFFileName_IF.GetComponent<InputField> ().text + ".pdf";
				MyUtils.Export_to_PDF(GP.ActivePath, PDFFileName, false,  GP.PDF_OrderInfo, GP.PDF_Parts_List, GP.PDF_Edging_on_Parts_List, GP.PDF_Maps, GP.PDF_Edging_On_Maps, GP.Lng, GP.order, GP.FontFilePath);
				// Redraws the PDF dialog for the same folder after export.
				GameObject.Find ("PDFDialog").GetComponent<PDF_DialogScript> ().DrawWindow (GP.ActivePath);
				break;
		}
		// Runs for every window code, so the dialog always closes after OK.
		DestroyImmediate (this.gameObject);
	}

	/// <summary>
	/// Обработчик нажатия кнопки CAncel.
	/// </summary>
	public void CancelClick(){
		DestroyImmediate (this.gameObject);
	}
}
