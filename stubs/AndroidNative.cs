// Stand-ins for the Java classes that src/ reaches through AndroidJavaClass: Unity's Android player,
// the native ad layer and the native pay layer. Each prints what the real one would show and answers
// through UnitySendMessage as the real one does; no ad, dialog or charge is real.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static Activity currentActivity = new Activity();
        static readonly Queue<string[]> messages = new Queue<string[]>();

        // The message waits for the next frame, as in Unity.
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            messages.Enqueue(new[] { gameObjectName, methodName, message });
        }

        internal static void DeliverMessages()
        {
            for (int n = messages.Count; n > 0; n--)
            {
                string[] m = messages.Dequeue();
                GameObject go = GameObject.Find(m[0]);
                if (go != null) go.SendMessage(m[1], m[2]);
            }
        }
    }

    public class Activity
    {
        readonly object window = new object();

        public object getWindow()
        {
            return window;
        }
    }
}

namespace com.sdkUnity
{
    public class UnityApiAbsent
    {
        internal static string handleName;
        // The shown icon as x, y, w, h; null while hidden.
        static float[] icon;

        public static void init(object activity)
        {
            Debug.Log("[ad layer] init");
        }

        public static void setHandleName(object activity, string name)
        {
            handleName = name;
        }

        public static void showFullAd(object activity, string type)
        {
            Debug.Log("[ad layer] full-screen ad " + type + " shown");
        }

        // Reports the video watched to the end.
        public static void showVideo(object activity, string type)
        {
            Debug.Log("[ad layer] video " + type + " shown");
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        // Where w or h is 0, the icon is a 100-pixel square at x, y.
        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            bool square = w == 0 || h == 0;
            icon = new float[] { x, y, square ? 100 : w, square ? 100 : h };
            Debug.Log("[ad layer] video icon " + imgName + " shown at " + x + "," + y);
        }

        public static void hiddenVideoIcon()
        {
            icon = null;
            Debug.Log("[ad layer] video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return icon != null && x >= icon[0] && x < icon[0] + icon[2] && y >= icon[1] && y < icon[1] + icon[3];
        }

        public static void showExitDialog(object activity, string msg)
        {
            Debug.Log("[ad layer] exit dialog: " + msg);
        }

        public static void showAlertDialog(string msg)
        {
            Debug.Log("[ad layer] alert: " + msg);
        }
    }
}

namespace pay.unity
{
    public class UnityPayAbsent
    {
        internal static string handleName;
        // Answers unpaid; only a test's own call sets this.
        internal static bool paid;

        public static void onCreate(object activity)
        {
            Debug.Log("[pay layer] onCreate");
        }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int payid, string payStr)
        {
            Debug.Log("[pay layer] charge " + payid + " " + payStr + (paid ? ": paid" : ": unpaid"));
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
        }
    }
}
