/*
 * Checks the rewards the bridge grants and where they show up: gold and the ad view count in
 * PlayerPrefs, labels on the screen set as MyChar.m_pUI, and the native alert. ShopUI takes the
 * video reward on its money and popup labels, while on FightingUI the reward only reaches the
 * alert and the lure buff opens the fishing popup. Label builds nested label hierarchies so that
 * PrintName and ChangeButtonName can be checked on children several levels deep.
 */
using UnityEngine;
using Xunit;

public class RewardTests : BridgeTest
{
    [Fact]
    public void VideoRewardAddsGoldAndShowsItInTheShop()
    {
        SingleTon.MyChar.m_pUI = GlobalData.GetUIScene<ShopUI>();
        // With 1000 gold before, the video reward must leave 1500, both in memory and as the saved
        // Money value.
        uint money = SingleTon.MyChar.m_dwMoney + 500;
        bridge.VideoCallBack();
        Assert.Equal(money, SingleTon.MyChar.m_dwMoney);
        Assert.Equal((int)money, PlayerPrefs.GetInt("Money", 0));
        Assert.Contains("Money_Label: " + money, Log);
        Assert.Contains("Popup_Label: Video reward received! (Gold +500)", Log);
        Assert.Contains("alert: Congratulations! Get rewards, Gold: 500", Log);
    }

    [Fact]
    public void VideoRewardOnAnotherScreenShowsOnlyTheDialog()
    {
        SingleTon.MyChar.m_pUI = GlobalData.GetUIScene<FightingUI>();
        bridge.VideoCallBack();
        // FightingUI has no shop labels, so the reward prints that the message is null, and only
        // the alert is shown.
        Assert.Contains("GAME'S message is null", Log);
        Assert.DoesNotContain("[label]", Log);
        Assert.Contains("alert: Congratulations! Get rewards, Gold: 500", Log);
    }

    [Fact]
    public void RewardVideoFromAButtonGrantsTheRewardNextFrame()
    {
        uint money = SingleTon.MyChar.m_dwMoney + 500;
        // AdCoin_btn plays video 29, whose reward comes one frame later through the queued answer.
        bridge.ShowMyVideo("AdCoin_btn");
        Assert.Contains("video 29 shown", Log);
        Host.Frame();
        Assert.Equal(money, SingleTon.MyChar.m_dwMoney);
    }

    [Fact]
    public void LureBuffOpensTheFishingPopupAndCountsTheAdView()
    {
        SingleTon.MyChar.m_pUI = GlobalData.GetUIScene<FightingUI>();
        GlobalData.ADLureEffect = false;
        // If 3 views are saved, the buff must leave 4.
        int views = PlayerPrefs.GetInt("AdViewCount", 0) + 1;
        bridge.GetBuff();
        Assert.True(GlobalData.ADLureEffect);
        Assert.Contains("[analytics] screen ADBoat_Reward", Log);
        Assert.Contains("PopupTitle_Label: Catch rate +50%", Log);
        Assert.Contains("PopupText_Label: Lure bonus : 30 minutes", Log);
        Assert.Equal(views, PlayerPrefs.GetInt("AdViewCount", 0));
    }

    [Fact]
    public void AdRewardLabelsAreRewrittenThroughTheWholeHierarchy()
    {
        GameObject root = new GameObject("Reward_btn");
        UILabel title = Label(root, "Title_Label", "1 x 150");
        UILabel mcoin = Label(title.gameObject, "AdMcoin_Label", "+1 x1");
        UILabel coin = Label(mcoin.gameObject, "AdCoin_Label", "150 + 1150");
        // PrintName rewrites the nested labels from "+1 x1" to "+5 x5" and from "150 + 1150" to
        // "500 + 1500" but leaves Title_Label; ChangeButtonName then sets the title to "+5".
        bridge.PrintName(root);
        Assert.Equal("1 x 150", title.text);
        Assert.Equal("+5 x5", mcoin.text);
        Assert.Equal("500 + 1500", coin.text);
        bridge.ChangeButtonName(root);
        Assert.Equal("+5", title.text);
    }

    static UILabel Label(GameObject parent, string name, string text)
    {
        GameObject go = new GameObject(name);
        // The parent is set before AddComponent, so the label already sits under its parent when
        // its text is first printed.
        go.transform.SetParent(parent.transform);
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        return label;
    }
}
