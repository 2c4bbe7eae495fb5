using System.Collections.Generic;

/// <summary>
/// Singleton that keeps the registered activities and the list of activities excepted.
/// </summary>
public class ActivityManager
{
    protected static ActivityManager _instance = null;

    private List<Activity> activities = new List<Activity>();
    private List<Activity> exception_list = new List<Activity>();

    public static ActivityManager getInstance()
    {
        if (_instance == null)
            _instance = new ActivityManager();

        return _instance;
    }

    public void register(Activity activity)
    {
        activities.Add(activity);
    }

    public void addActivityToExceptionList(Activity activity)
    {
        exception_list.Add(activity);
    }
}
