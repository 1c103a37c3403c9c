// Stand-in for the game's Facebook manager: posts nothing, only prints what it is asked.
public static class FBManager
{
    public static void PostMessageToWall() => System.Console.WriteLine("FBManager.PostMessageToWall");
}
