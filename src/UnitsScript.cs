using UnityEngine;
using UnityEngine.UI;

public class UnitsScript : MonoBehaviour {
	[SerializeField]
    private Toggle MM, DI, II;
    [SerializeField]
    private Text mm, di, ii, change, cancel, title, units, warning;
    GlobalParameters GP;
    WindowsManager WM;
    /// <summary>
    /// The pending choice. It is applied to GP only when Change is pressed.
    /// </summary>
    int u = 1;
    void Start()
    {
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        u = GP.order.parameters.Units;
        mm.text = GP.Lng[86] + "\n(500 mm.)";
        di.text = GP.Lng[87] + "\n(19.68\")";
        // Each label shows 500 mm in its own format: 500 / 25.4 = 19.685, shown as 19.68", and as
        // 19 11/16" (19.6875) to the nearest sixteenth.
        ii.text = GP.Lng[88] + "\n(19 11/16\")";
        change.text = GP.Lng[10];
        cancel.text = GP.Lng[9];
        title.text = GP.Lng[48];
        switch(u)
        {
            case 1:
                units.text = GP.Lng[48] + ": " + GP.Lng[86];
                break;
            case 2:
                units.text = GP.Lng[48] + ": " + GP.Lng[87];
                break;
            case 3:
                units.text = GP.Lng[48] + ": " + GP.Lng[88];
                break;
        }
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        switch (u)
        {
            case 1:
                MM.isOn = true;
                mm.color = Color.white;
                di.color = Color.black;
                ii.color = Color.black;
                break;
            case 2:
                DI.isOn = true;
                mm.color = Color.black;
                di.color = Color.white;
                ii.color = Color.black;
                break;
            case 3:
                II.isOn = true;
                mm.color = Color.black;
                di.color = Color.black;
                ii.color = Color.white;
                break;
        }
    }
    public void OnValueChange(int i)
    {
        switch (i)
        {
            case 1:
                // Toggle events fire for the toggle being switched off as well, so only the one
                // that turned on updates the choice.
                if (MM.isOn)
                {
                        mm.color = Color.white;
                        di.color = Color.black;
                        ii.color = Color.black;
                    u = i;
                }
                break;
            case 2:
                if (DI.isOn)
                {
                        mm.color = Color.black;
                        di.color = Color.white;
                        ii.color = Color.black;
                    u = i;
                }
                break;
            case 3:
                if (II.isOn)
                {
                        mm.color = Color.black;
                        di.color = Color.black;
                        ii.color = Color.white;
                    u = i;
                }
                break;
        }
        // The warning appears only while the pending choice differs from the units in use.
        if (GP.order.parameters.Units != u)
        {
            switch (u)
            {
                case 1:
                    warning.text = GP.Lng[92] + ":\n" + GP.Lng[86] + " \n" + GP.Lng[93];
                    break;
                case 2:
                    warning.text = GP.Lng[92] + ":\n" + GP.Lng[87] + " \n" + GP.Lng[93];
                    break;
                case 3:
                    warning.text = GP.Lng[92] + ":\n" + GP.Lng[88] + " \n" + GP.Lng[93];
                    break;
            }
        }else
            warning.text = string.Empty;
    }

    public void Change()
    {
        // When WM.ActiveWindow is 50, the picker is closed by destroying it; otherwise the picker
        // moves on to another window.
        if (WM.ActiveWindow != 50)
        {
            // ChangeUnits is called only on a real change, so confirming the current units does
            // nothing.
            if (u != GameObject.Find("GI").GetComponent<GlobalParameters>().order.parameters.Units)
            {
                GP.ChangeUnits(u);
            }
            WM.ShowWindow(2);
        }else
        {
            if (u != GameObject.Find("GI").GetComponent<GlobalParameters>().order.parameters.Units)
            {
                GP.ChangeUnits(u);

                // Refreshes the start window's units label, which it finds by the name it gives
                // itself in its Start method.
                GameObject.Find("Start_Window").GetComponent<StartWindowScript>().Localization();
            }
            // DestroyImmediate removes the overlay at once, within this click.
            DestroyImmediate(this.gameObject);
        }
    }

    public void Cancel()
    {
        // Cancel never touches GP, so the pending choice is dropped.
        if (WM.ActiveWindow != 50)
        {
            WM.ShowWindow(1);
        }else
            DestroyImmediate(this.gameObject);
    }
}
