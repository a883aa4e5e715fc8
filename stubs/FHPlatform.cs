// Stand-in for the analytics service: prints the screen name it would send.
using UnityEngine;

public class FHPlatform
{
    public void AnalyticsLogScreen(string name)
    {
        Debug.Log("[analytics] screen " + name);
    }
}
