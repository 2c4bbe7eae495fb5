using UnityEngine;

/// <summary>
/// Panel with no logic of its own; Start hides it at launch.
/// </summary>
public class MissionGUI : Gui {

    public override void show()
    {
        base.show();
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
