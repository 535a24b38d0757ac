/*
 * Lists the order's snips that still have pieces left to cut and hands the chosen one to the
 * editor window. Start adds one toggle row, all in one toggle group, for each snip whose nCutted
 * is below Amount. OKClick reads the snip index back from the row text and calls
 * EditorWindowScript.AddSnip with the next cut number, then the window destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditorSS_Script : MonoBehaviour 
{
	[SerializeField]
	private GameObject GI;
	[SerializeField]
	private GameObject Content;
	[SerializeField]
	private GameObject RowPrefab;
	[SerializeField]
	private Text Header;
	[SerializeField]
	private Text SSText;
	[SerializeField]
	private Text OKText;
	[SerializeField]
	private Text CancelText;
	private Order o;
	private List<Snip> Snips;
	private GameObject SelectedRow;

	void Start () 
	{
		name = "EditSSWindow";
		gameObject.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		gameObject.transform.localPosition = GameObject.Find ("HeadApp").transform.localPosition;
		o=GameObject.Find ("GI").GetComponent<GlobalParameters> ().order;
		Snips = o.Snips; 
		int nRow = 0;
		for (int i = 0; i < Snips.Count; i++) 
		{
			// Fully cut snips are skipped, so the row names stay contiguous while the printed
			// numbers can jump; if snips 0 and 2 still have pieces, the rows show 1. and 3.
			if (Snips [i].nCutted < Snips [i].Amount)
			{
				GameObject SSRow = Instantiate (RowPrefab);
				SSRow.name = "SSRow" + nRow;
				SSRow.transform.SetParent (Content.transform, false);
				SSRow.GetComponent<Toggle> ().group = Content.GetComponent<ToggleGroup> ();
				// The new row's cells still have their prefab names, so Find returns them, and
				// renaming them straight after keeps the next row's Find from hitting them.
				GameObject SSLength = GameObject.Find ("_SSRLengthText");
				GameObject SSWidth = GameObject.Find ("_SSRWidthText");	

				SSLength.name = "ESS_LText" + nRow;
				SSWidth.name = "ESS_WText" + nRow;


				SSLength.GetComponent<Text> ().text =  string.Empty + (i + 1) + ". " + Snips [i]._length;
				SSWidth.GetComponent<Text> ().text = string.Empty + Snips [i]._width + " - " + (Snips [i].Amount - Snips [i].nCutted) + " (" + Snips [i].Amount+")";
				nRow = nRow + 1;

			}
		}
	Localization ();
	}


	void Localization()
	{
		string[] lng = GameObject.Find ("GI").GetComponent<GlobalParameters> ().Lng;
		Header.text = lng[34];
		SSText.text = string.Empty;
		OKText.text = lng [108];
		CancelText.text = lng [9];
	}


	public void OKClick()
	{
		int snipIndex = -1;
		for (int i = 0; i < Content.transform.childCount; i++) 
		{
			Toggle localToggle = GameObject.Find ("SSRow" + i).GetComponent<Toggle> ();
			Text localText = GameObject.Find ("ESS_LText" + i).GetComponent<Text> ();
			if (localToggle.isOn) 
			{
				string text = localText.text;
				int pos = text.IndexOf (".");
				// For "4. 600" the prefix gives 4, so snipIndex is 3, the index into Snips.
				snipIndex = int.Parse (text.Substring (0, pos)) - 1;
				// Setting i to childCount ends the loop at the first ticked row.
				i = Content.transform.childCount;
			}
		}
		// With no row ticked, snipIndex stays at -1 and the window stays open.
		if (snipIndex >= 0) 
		{
			GameObject.Find ("EditorWindow").GetComponent<EditorWindowScript> ().AddSnip(snipIndex, Snips[snipIndex].nCutted+1, true);
			DestroyImmediate (gameObject);
		}
	}
	public void CancelClick()
	{
		DestroyImmediate (gameObject);
	}
	void Update () 
	{
		
	}
}
