using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lazily created singleton activity that indexes the scene's templates by name: the children of
/// the inactive root object "Templates", which the GUIs and the model controller copy.
/// </summary>
public class TemplatesActivity : Activity
{
    protected static TemplatesActivity _instance = null;

    private Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

    public static TemplatesActivity getInstance()
    {
        if (_instance == null)
        {
            _instance = (new GameObject("TemplatesActivity").AddComponent<TemplatesActivity>());

            ActivityManager.getInstance().register(_instance);
            moveToActivitiesGroup(_instance);

            ActivityManager.getInstance().addActivityToExceptionList(_instance);
        }
        return _instance;
    }

    public override bool init()
    {
        if (_state == State.OPENED) { return false; }

        // GameObject.Find skips inactive objects, so the root is looked up among the scene's roots.
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (root.name != "Templates")
                continue;

            for (int i = 0; i < root.transform.childCount; i++)
            {
                Transform template = root.transform.GetChild(i);
                templates[template.name] = template.gameObject;
            }
        }

        setState = State.OPENED;

        return true;
    }

    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING) { return false; }

        setState = State.CLOSED;

        return true;
    }

    public GameObject getTemplateGObyName(string name)
    {
        return templates[name];
    }
}
