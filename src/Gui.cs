using UnityEngine;

/// <summary>
/// Base of the GUI panels: show and hide activate and deactivate the panel's GameObject.
/// </summary>
public class Gui : MonoBehaviour
{
    public virtual void show()
    {
        gameObject.SetActive(true);
    }

    public virtual void hide()
    {
        gameObject.SetActive(false);
    }
}
