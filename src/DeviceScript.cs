/*
 * Lets the user choose between the DEVICE_SMART and DEVICE_PAD values. Start ticks the toggle that
 * matches GP.Device and fills the labels from the Lng table. Click copies the ticked toggle back
 * into GP.Device. OKClick passes Device and the orientation to WindowsManager.SetUIPrefabs, then
 * shows the file menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviceScript : MonoBehaviour 
{
	[SerializeField]
	private Text Header;
	[SerializeField]
	private Text Smart;
	[SerializeField]
	private Text Tab;
	[SerializeField]
	private Text OKButton;
	[SerializeField]
	private Toggle SmartToggle;
	[SerializeField]
	private Toggle TabToggle;


	private GlobalParameters GP;

	void Start () 
	{
		name = "DeviceWindow";
		GP=GameObject.Find ("GI").GetComponent<GlobalParameters> ();
		switch (GP.Device) 
		{
		case Constants.DEVICE_SMART:
			SmartToggle.isOn = true;
			break;
		case Constants.DEVICE_PAD:
			TabToggle.isOn = true;
			break;
		}
		Localization ();
	}

	void Localization()
	{
		Header.text = GP.Lng [52];
		Smart.text = GP.Lng [101];
		Tab.text = GP.Lng [102];
		OKButton.text = GP.Lng [10];
	}

	public void Click()
	{
		// If neither toggle is on, GP.Device keeps its previous value.
		if (SmartToggle.isOn) 
		{

			GP.Device = Constants.DEVICE_SMART;
		} 
		else if (TabToggle.isOn) 
		{

			GP.Device = Constants.DEVICE_PAD;
		}
	}
	public void OKClick()
	{
		GameObject.Find ("GI").GetComponent<WindowsManager>().SetUIPrefabs (GP.Device, GP.Device_Orientation);
		GameObject.Find ("GI").GetComponent<WindowsManager> ().ShowWindow (Constants.FILE_MENU);
	}
}
