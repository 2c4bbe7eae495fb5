/*
 * Panel that shows which color is being edited: showGUI stores the selector code in id_color, sets
 * the localized heading and calls show(); Start hides the panel at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorGUI : Gui
{
    public int id_color;
    public Text selector_text;

    public ColorGUI()
    {
    }

    public void showGUI(int _id_color)
    {
        // ColorPicker reads this value to choose the target, so it must be set before the picker
        // is enabled.
        id_color = _id_color;

        if (id_color == 1)
        {
            selector_text.text = Language.Get("ambient_color", "General");
        }
        else if(id_color == 0)
        {
            selector_text.text = Language.Get("light_color", "General");
        }
        else
        {
            selector_text.text = Language.Get("background_color", "General");
        }

        show();
    }

    public override void hide()
    {
        base.hide();
    }

    void Start()
    {
        hide();
    } 
}
