/// <summary>
/// Text of the developer console, appended to by the menu's service calls.
/// </summary>
public class DevConsole
{
    public static string ConsoleLine = "";
}
