/*
 * Shows a consent dialog. Agree and NotAgree store the choice in GlobalParameters.GDPR_Agreements
 * on the "GI" object, place the matching follow-up prefab under "Canvas", and destroy this window.
 * CloseGDPRDialog opens a window chosen by the firstRun flag and passes the stored consent to the
 * ads setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GDPRWindowScript : MonoBehaviour
{
	private bool firstRun;
	[SerializeField] private GameObject AgreesGDPRPrefab;
	[SerializeField] private GameObject NotAgreesGDPRPrefab;
	private GameObject nextWindow;
	private GameObject GI;
	private void Start()
    {
		GI = GameObject.Find("GI");
		// firstRun is copied once here, so later changes to GlobalParameters.firstRun do not
		// change where CloseGDPRDialog leads.
		firstRun = GI.GetComponent<GlobalParameters>().firstRun;
    }
	public void Agree()
	{
		GameObject.Find("GI").GetComponent<GlobalParameters>().GDPR_Agreements = true;
		nextWindow = GameObject.Instantiate(AgreesGDPRPrefab);
		// Passing false keeps the prefab's own local layout under the Canvas rather than its world
		// position.
		nextWindow.transform.SetParent(GameObject.Find("Canvas").transform, false);
		Debug.Log("inst next");
		DestroyImmediate(this.gameObject);
	}
	public void NotAgree()
	{
		GameObject.Find("GI").GetComponent<GlobalParameters>().GDPR_Agreements = false;
		nextWindow = GameObject.Instantiate(NotAgreesGDPRPrefab);
		nextWindow.transform.SetParent(GameObject.Find("Canvas").transform, false);
		DestroyImmediate(this.gameObject);
	}
	private void Update()
    {
		
    }
	public void LearnMore()
	{
		Application.OpenURL("https://www.zennotix.example/privacy-policy-en");
	}
	public void CloseGDPRDialog()
	{
		// Both branches give the ads setup the same consent value; only the target window differs.
		if (firstRun)
		{
			GI.GetComponent<WindowsManager>().ChangeWindow(Constants.START_DIALOG);
			GI.GetComponent<ADS_Script>().ADS_INITIALIZATION(GI.GetComponent<GlobalParameters>().GDPR_Agreements);
		} else
		{
			GI.GetComponent<WindowsManager>().ChangeWindow(Constants.FILE_MENU);
			GI.GetComponent<ADS_Script>().ADS_INITIALIZATION(GI.GetComponent<GlobalParameters>().GDPR_Agreements);
		}
		DestroyImmediate(this.gameObject);
	}
}
