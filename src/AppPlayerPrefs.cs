/// <summary>
/// The app's preferences: the language it shows.
/// </summary>
public static class AppPlayerPrefs
{
    public static string language = "EN";
}
