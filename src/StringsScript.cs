/*
 * Holds fixed English titles and messages for warning and error windows as public fields, whose
 * values the Unity inspector can override.
 */
using UnityEngine;

/// <summary>
/// заголовки для окон ошибок
/// </summary>
public class StringsScript : MonoBehaviour 
{
	public string WARNING = "Warning";
	public string ERROR = "Error";
	public string ERRORDELETEFILE = "Error on delete file: ";
	public string ERRORDELETEFOLDER = "Error on delete folder: ";
	public string FOLDEREXIST = "Folder already exist!";
	public string FILEEXIST = "File already exist. \nOverwrite file?";
}
