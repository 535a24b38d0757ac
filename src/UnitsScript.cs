/*
 * Runs the units-choice dialog. Start copies the stored units into newUnits, captions three
 * toggles with a sample length in each notation, and turns on and whitens the current one.
 * OnValueChange tracks the pick and warns while it differs from the stored units. Change applies
 * the pick through GP.ChangeUnits, and Cancel drops it. Both act on WM.ActiveWindow: from the
 * start dialog they destroy this window, and elsewhere they switch windows through WM.ShowWindow.
 */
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
    /// Holds the pending choice. Only Change writes it to GP, so Cancel discards it.
    /// </summary>
    int newUnits = Constants.UNITS_MM;
    void Start()
    {
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        newUnits = GP.order.parameters.Units;
        // The three captions show the same sample length written in each unit's notation.
        mm.text = GP.Lng[86] + "\n(500 mm.)";
        di.text = GP.Lng[87] + "\n(19.68\")";
        ii.text = GP.Lng[88] + "\n(19 11/16\")";
        change.text = GP.Lng[10];
        cancel.text = GP.Lng[9];
        title.text = GP.Lng[48];
        switch(newUnits)
        {
            case Constants.UNITS_MM:
                units.text = GP.Lng[48] + ": " + GP.Lng[86];
                break;
            case Constants.UNITS_DECIMAL_INCHES:
                units.text = GP.Lng[48] + ": " + GP.Lng[87];
                break;
            case Constants.UNITS_IMPERIAL_INCHES:
                units.text = GP.Lng[48] + ": " + GP.Lng[88];
                break;
        }
        // WM is only needed by Change and Cancel.
        WM = GameObject.Find("GI").GetComponent<WindowsManager>();
        switch (newUnits)
        {
            case Constants.UNITS_MM:
                MM.isOn = true;
                mm.color = Color.white;
                di.color = Color.black;
                ii.color = Color.black;
                break;
            case Constants.UNITS_DECIMAL_INCHES:
                DI.isOn = true;
                mm.color = Color.black;
                di.color = Color.white;
                ii.color = Color.black;
                break;
            case Constants.UNITS_IMPERIAL_INCHES:
                II.isOn = true;
                mm.color = Color.black;
                di.color = Color.black;
                ii.color = Color.white;
                break;
        }
    }
    /// <summary>
    /// i is the unit constant bound to the toggle that fired. Each case acts only if that toggle is
    /// now on, so the event from the toggle turning off is ignored. Going from MM to DI, the MM
    /// call does nothing, and the DI call recolours the labels and sets newUnits to DI.
    /// </summary>
    public void OnValueChange(int i)
    {
        switch (i)
        {
            case Constants.UNITS_MM:
                if (MM.isOn)
                {
                        mm.color = Color.white;
                        di.color = Color.black;
                        ii.color = Color.black;
                    newUnits = i;
                }
                break;
            case Constants.UNITS_DECIMAL_INCHES:
                if (DI.isOn)
                {
                        mm.color = Color.black;
                        di.color = Color.white;
                        ii.color = Color.black;
                    newUnits = i;
                }
                break;
            case Constants.UNITS_IMPERIAL_INCHES:
                if (II.isOn)
                {
                        mm.color = Color.black;
                        di.color = Color.black;
                        ii.color = Color.white;
                    newUnits = i;
                }
                break;
        }
        // The warning names the pending unit and is cleared once the pick matches the stored units
        // again.
        if (GP.order.parameters.Units != newUnits)
        {
            switch (newUnits)
            {
                case Constants.UNITS_MM:
                    warning.text = GP.Lng[92] + ":\n" + GP.Lng[86] + " \n" + GP.Lng[93];
                    break;
                case Constants.UNITS_DECIMAL_INCHES:
                    warning.text = GP.Lng[92] + ":\n" + GP.Lng[87] + " \n" + GP.Lng[93];
                    break;
                case Constants.UNITS_IMPERIAL_INCHES:
                    warning.text = GP.Lng[92] + ":\n" + GP.Lng[88] + " \n" + GP.Lng[93];
                    break;
            }
        }else
            warning.text = string.Empty;
    }

    public void Change()
    {
        if (WM.ActiveWindow != Constants.START_DIALOG)
        {
            // GP.ChangeUnits runs only for a real change, then the dialog hands over to the
            // settings window.
            if (newUnits != GameObject.Find("GI").GetComponent<GlobalParameters>().order.parameters.Units)
            {
                GP.ChangeUnits(newUnits);
            }
            WM.ShowWindow(Constants.SETTINGS_WINDOW);
        }else
        {
            if (newUnits != GameObject.Find("GI").GetComponent<GlobalParameters>().order.parameters.Units)
            {
                GP.ChangeUnits(newUnits);

                // Refreshes the start dialog's units line. This depends on the "Start_Window" name
                // set in StartWindowScript.Start.
                GameObject.Find("Start_Window").GetComponent<StartWindowScript>().Localization();
            }
            // From the start dialog this window was created as a child of WM.Fon by
            // StartWindowScript.UnitsClick, so it removes itself at once.
            DestroyImmediate(this.gameObject);
        }
    }

    /// <summary>
    /// GP is left untouched. Outside the start dialog, Cancel goes to FILE_MENU rather than the
    /// settings window that Change shows.
    /// </summary>
    public void Cancel()
    {
        if (WM.ActiveWindow != Constants.START_DIALOG)
        {
            WM.ShowWindow(Constants.FILE_MENU);
        }else
            DestroyImmediate(this.gameObject);
    }
}
