/*
 * Unity component holding ad platform keys and state flags; Start copies the ads-enabled switch
 * from the GlobalParameters component on the object named "GI".
 */
using UnityEngine;
using UnityEngine.UI;
public class ADS_Script : MonoBehaviour
{
    public bool ADS_is_Show;
    bool GDPR_Agreement;
    bool ADS_Inits;
	string appKey ="YOUR_ANDROID_APP_KEY";
    public string Android_Key ="YOUR_ANDROID_APP_KEY";
    public string IOS_Key ="YOUR_IOS_APP_KEY";
    string segment1 = "bottom_banner";
    bool ADS_ON=true;
    // Start is called before the first frame update
    void Start()
    {
        // Throws if no active object named "GI" exists, because Find then returns null.
        ADS_ON=GameObject.Find("GI").GetComponent<GlobalParameters>().ADS_ON;
    }
    public void ADS_INITIALIZATION(bool GDPR)
    {


    }
    public void Show_Banner()
    {
        
    }
    public void Hide_Banner()
    {
        
    }
    void OnApplicationFocus(bool hasFocus)
    {


    }
 
}
