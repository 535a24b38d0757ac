using UnityEngine;
using UnityEngine.UI;

public class GroupEdgeScript : MonoBehaviour
{
	public Toggle para;
	private Toggle its;
    // Start is called before the first frame update
    void Start()
    {
		its = gameObject.GetComponent<Toggle>();
    }
	public void _OnClick()
	{
		// Clicking this toggle while the paired toggle is on turns this one back off.
		if (para.isOn) { its.isOn = false; }
	}
}
