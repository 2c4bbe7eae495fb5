/*
 * Confirmation popup that fills in its localized message and uppercase OK label on each show;
 * Start hides it until LateralGUI shows it after saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationGUI : Gui {

    public Text message_text;

    public Text ok_text;

    public override void show()
    {
        base.show();

        message_text.text = Language.Get("save_msg", "General");
        ok_text.text =      Language.Get("ok",       "General").ToUpper();
    }

    public override void hide()
    {
        base.hide();
    }

    // Use this for initialization
    void Start()
    {
        hide();
    }
}
