// The start: does Unity's part (the frames) and the game's first calls, printing what happens.
using UnityEngine;

Debug.Log("--- start-up");
Evledex4Unity bridge = Evledex4Unity.Instance;
Host.Frame();

Debug.Log("--- Shop_btn pressed twice in a row");
GameObject shopBtn = new GameObject("Shop_btn");
bridge.getButtonName(shopBtn);
bridge.getButtonName(shopBtn);

Debug.Log("--- reward video from the shop");
// The shop becomes the current screen so that the video reward below is written to its money and
// popup labels.
SingleTon.MyChar.m_pUI = GlobalData.GetUIScene<ShopUI>();
bridge.ShowMyVideo("AdCoin_btn");
Host.Frame();

Debug.Log("--- delayed ad 12 twice, then the video icon is touched");
bridge.ShowDelayFullScreen("12");
bridge.ShowDelayFullScreen("12");
// 0.7 seconds lets the delayed icon appear.
Host.Frame(0.7f);
// The touch at (50,50) then falls inside the 100-pixel icon and plays its video.
Host.Frame(0.02f, new Vector2(50, 50));
Host.Frame();

Debug.Log("--- purchase");
AdPayCallback.Instance.SetCallback(item => Debug.Log("+++ deliver " + item));
bridge.Pay("coin_10000");
// The pay answer is queued and only delivered in this frame.
Host.Frame();

Debug.Log("--- exit");
bridge.ExitGame();
