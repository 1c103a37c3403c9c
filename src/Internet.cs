using UnityEngine;

/// <summary>
/// Whether the device was online at the last connection test.
/// </summary>
public class Internet
{
    public static bool inetExist;

    public static void TestConnection()
    {
        inetExist = Application.internetReachability != NetworkReachability.NotReachable;
    }
}
