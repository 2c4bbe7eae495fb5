using UnityEngine;

/// <summary>
/// Base of the app's activities: a component opened with init and closed with finish, whose
/// state starts CLOSED.
/// </summary>
public abstract class Activity : MonoBehaviour
{
    public enum State { OPENED, CLOSED, CLOSING }

    protected State _state = State.CLOSED;

    public State state
    {
        get { return _state; }
    }

    protected State setState
    {
        set { _state = value; }
    }

    /// <summary>
    /// SLIDE while a finger on the screen moves, NONE otherwise.
    /// </summary>
    public TouchType condition
    {
        get
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    return TouchType.SLIDE;
            }
            return TouchType.NONE;
        }
    }

    public abstract bool init();

    public abstract bool finish();

    /// <summary>
    /// Puts the activity's GameObject under the root object "Activities", made on first use.
    /// </summary>
    public static void moveToActivitiesGroup(Activity activity)
    {
        GameObject group = GameObject.Find("/Activities");
        if (group == null)
            group = new GameObject("Activities");

        activity.transform.SetParent(group.transform);
    }
}
