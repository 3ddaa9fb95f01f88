// Stand-in for the ad and analytics services: each call is only written to the console.
using UnityEngine;

public class GGManager
{
    public static void showAD(int type) { Debug.Log("GGManager.showAD " + type); }
}

public class GAManager
{
    public static void LogDesignEvent(string eventName) { Debug.Log("GAManager.LogDesignEvent " + eventName); }
}
