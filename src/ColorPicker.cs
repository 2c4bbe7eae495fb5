/*
 * Lets the user pick a color by clicking a palette texture, for the target set by the ColorGUI two
 * levels up: 1 ambient, 0 light, 2 camera background. On enable, the swatch shows that target's
 * current color. A click samples the pixel under the pointer, updates the swatch, applies the
 * color and hides the ColorGUI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour, IPointerClickHandler
{
    public Texture2D tex;
    public Image color_selected;


    private Color32 col = new Color32(0, 0, 0, 255);

    private bool b_update_color;

    public OptionsGUI options_GUI;
 
    void OnEnable()
    {
        // Any id_color other than 0, 1 or 2 leaves the swatch unchanged.
        if (transform.parent.parent.GetComponent<ColorGUI>().id_color == 1)
        {
            color_selected.color = options_GUI.ambient_color.color;
        }
        else if (transform.parent.parent.GetComponent<ColorGUI>().id_color == 0)
        {
            color_selected.color = options_GUI.light_color.color;
        }
        else if(transform.parent.parent.GetComponent<ColorGUI>().id_color == 2)
        {
            color_selected.color = Visor3DActivity.getInstance().main_camera.backgroundColor;
        }
    }

    public void OnPointerClick(PointerEventData ped)
    {
        b_update_color = true;

        Rect rect = GetComponent<RectTransform>().rect;

        Vector2 localClick;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            GetComponent<RectTransform>(), ped.position, ped.pressEventCamera, out localClick);

        // With a rect 200 wide at x -100 and a 256-wide texture, local x 0 maps to (0+100)*256/200
        // = 128; Clamp keeps edge clicks within 0..255.
        int x = Mathf.Clamp((int)((localClick.x - rect.x) * tex.width / rect.width), 0, tex.width - 1);
        int y = Mathf.Clamp((int)((localClick.y - rect.y) * tex.height / rect.height), 0, tex.height - 1);

        col = tex.GetPixel(x, y);
        color_selected.color = col;

        if (transform.parent.parent.GetComponent<ColorGUI>().id_color == 1)
        {
            options_GUI.changeAmbientColor(col);
        }
        else if (transform.parent.parent.GetComponent<ColorGUI>().id_color == 0)
        {
            options_GUI.changeLightColor(col);
        }
        else if (transform.parent.parent.GetComponent<ColorGUI>().id_color == 2)
        {
            Visor3DActivity.getInstance().main_camera.backgroundColor = col;
            options_GUI.background_color.color = col;
        }

        transform.parent.parent.GetComponent<ColorGUI>().hide(); 
    }
}
