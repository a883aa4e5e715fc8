/*
 * Drives the bridge singleton against the stubbed native ad and pay layers and checks what gets
 * printed or stored. Native answers go through UnitySendMessage, which only queues them, so a
 * callback's effect is checked after a Host.Frame. The base constructor clears leftover state and
 * captures console output into Log, which the assertions search. The bridge, PlayerPrefs and the
 * stubs' statics are shared by every test, so each test sets the flags it depends on, such as
 * NoAds, ISFIRST or paid.
 */
using com.unity3d.player;
using pay.unity;
using UnityEngine;
using Xunit;

public class BridgeTests : BridgeTest
{
    [Fact]
    public void StartUpMakesTheCallbackObjectsAndHandsTheirNamesOn()
    {
        // The native layers address their answers by object name, so these names must match the
        // handle names handed over at start-up.
        Assert.Same(AdVedioCallBack.Instance, GameObject.Find("AdVedioCallBack").GetComponent<AdVedioCallBack>());
        Assert.Same(AdPayCallback.Instance, GameObject.Find("PayCallback").GetComponent<AdPayCallback>());
        Assert.Equal("AdVedioCallBack", com.sdkUnity.UnityApiAbsent.handleName);
        Assert.Equal("PayCallback", UnityPayAbsent.handleName);
    }

    [Fact]
    public void FullScreenAdAndBannerAreSkippedWithNoAds()
    {
        // Ad 16 goes out before NoAds is set; from then on both the full-screen ad and the banner
        // are dropped.
        bridge.ShowFullScreenAd("16");
        PlayerPrefs.SetInt("NoAds", 1);
        bridge.ShowFullScreenAd("17");
        bridge.ShowBanner("top");
        Assert.Contains("full-screen ad 16 shown", Log);
        Assert.DoesNotContain("ad 17", Log);
        Assert.DoesNotContain("ShowBanner", Log);
    }

    [Fact]
    public void VideoResultRunsTheCallbackNextFrameOnlyOnce()
    {
        int rewards = 0;
        AdVedioCallBack.Instance.SetCallback(() => rewards++);
        bridge.ShowVideoAd("7");
        // Still 0, because the stub's "1" answer waits in the queue until the next frame.
        Assert.Equal(0, rewards);
        Host.Frame();
        // The second video's answer and the later "0" add nothing, so the callback counts one
        // reward in all.
        bridge.ShowVideoAd("7");
        Host.Frame();
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "0");
        Host.Frame();
        Assert.Contains("video 7 shown", Log);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void VideoIconShowsAfterTheDelayAndPlaysVideo21WhenTouched()
    {
        AdVedioCallBack.Instance.ShowVideoIconDelay(0);
        // Half a second is not yet past the delay, so the touch finds no icon.
        Host.Frame(0.5f, new Vector2(50, 50));
        Assert.DoesNotContain("video", Log);
        // After 0.7 seconds the icon shows, and (150,50) lies outside it.
        Host.Frame(0.2f, new Vector2(150, 50));
        Assert.Contains("video icon doublereward_icon shown", Log);
        Assert.DoesNotContain("video 21", Log);
        // (50,50) lies inside the icon, so touching it plays video 21.
        Host.Frame(0.02f, new Vector2(50, 50));
        Assert.Contains("video 21 shown", Log);
    }

    [Fact]
    public void CancelledOrHiddenVideoIconPlaysNothing()
    {
        AdVedioCallBack.Instance.ShowVideoIconDelay(0);
        // Cancelling stops the pending delayed show, so a full second later no icon has appeared.
        AdVedioCallBack.Instance.CancelIcon();
        Host.Frame(1f);
        Assert.DoesNotContain("video icon", Log);
        bridge.ShowVideoIcon(0);
        // Hiding clears the icon's area, so a touch inside it plays nothing.
        bridge.HiddenVideoIcon();
        Host.Frame(0.02f, new Vector2(50, 50));
        Assert.DoesNotContain("video 21", Log);
    }

    [Fact]
    public void DelayedAd12StartsTheVideoIconFromTheSecondTimeOn()
    {
        // With ISFIRST at 0, the first delayed ad 12 only sets ISFIRST to 1; the icon starts from
        // the second call on.
        PlayerPrefs.SetInt("ISFIRST", 0);
        bridge.ShowDelayFullScreen("12");
        Host.Frame(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("ISFIRST", 0));
        Assert.Contains("full-screen ad 12 shown", Log);
        Assert.DoesNotContain("video icon", Log);
        bridge.ShowDelayFullScreen("12");
        Host.Frame(1f);
        Assert.Contains("video icon doublereward_icon shown", Log);
    }

    [Fact]
    public void SecondPressInARowShowsTheButtonsAd()
    {
        // A different button pressed first means Aqua_btn's first press starts a new run and shows
        // no ad.
        bridge.getButtonName(new GameObject("Other_btn"));
        GameObject aqua = new GameObject("Aqua_btn");
        bridge.getButtonName(aqua);
        Assert.DoesNotContain("ad 17", Log);
        bridge.getButtonName(aqua);
        Assert.Contains("full-screen ad 17 shown", Log);
    }

    [Theory]
    [InlineData("Moregame_btn", false, "+++ MoreGame")]
    [InlineData("SyncLoadBtn", false, "+++ Click SyncLoadBtn")]
    [InlineData("MenuBackBtn", true, "+++ CloseBanner")]
    [InlineData("Button_Sell", true, "video icon hidden")]
    [InlineData("Fish_Book_btn", true, "+++ Click Fish_Book_btn")]
    public void ButtonPressTellsWhetherItsOwnActionRuns(string name, bool result, string logged)
    {
        // For example, Button_Sell returns true and hides the video icon, while Moregame_btn
        // returns false.
        Assert.Equal(result, bridge.getButtonName(new GameObject(name)));
        Assert.Contains(logged, Log);
    }

    [Fact]
    public void ExitShowsTheExitDialog()
    {
        bridge.ExitGame();
        Assert.Contains("exit dialog: Are you sure exit game?", Log);
    }

    [Fact]
    public void DialogsReachTheNativeAlert()
    {
        bridge.Toast("hello");
        bridge.ShowVideoRewardDlg();
        // The double-sale dialog reports the gold it is given, 300 here, while the video reward
        // dialog always says 500.
        bridge.ShowDoubleSaleDlg(300);
        Assert.Contains("alert: hello", Log);
        Assert.Contains("alert: Congratulations! Get rewards, Gold: 500", Log);
        Assert.Contains("alert: Congratulations! Get rewards, Gold: 300", Log);
    }

    [Fact]
    public void PurchaseChargesTheMappedIdAndDeliversAPaidItemOnce()
    {
        string delivered = "";
        AdPayCallback.Instance.SetCallback(item => delivered += item + ";");
        // coin_50000 is charged under pay id 2; coin_1 never reaches the pay layer.
        bridge.Pay("coin_50000");
        bridge.Pay("coin_1");
        Host.Frame();
        Assert.Contains("charge 2 coin_50000: unpaid", Log);
        Assert.DoesNotContain("coin_1:", Log);
        Assert.Equal("", delivered);
        // The stub answers unpaid until this flag is set, so nothing has been delivered so far.
        UnityPayAbsent.paid = true;
        bridge.Pay("pack_30000");
        Host.Frame();
        // A second paid answer for the same item adds nothing, so delivered ends as "pack_30000;".
        UnityPlayer.UnitySendMessage("PayCallback", "handleResult", "1,15,pack_30000");
        Host.Frame();
        Assert.Equal("pack_30000;", delivered);
    }
}
