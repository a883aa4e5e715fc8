using UnityEngine;

/// <summary>
/// A screen; there is no scene or prefab, so each screen makes its labels as children in its Awake.
/// </summary>
public class UIScene : MonoBehaviour
{
    protected UILabel AddLabel(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform);
        return go.AddComponent<UILabel>();
    }
}

public class ShopUI : UIScene
{
    UILabel m_pMoneyLabel;
    UILabel m_pPopupLabel;

    void Awake()
    {
        m_pMoneyLabel = AddLabel("Money_Label");
        m_pPopupLabel = AddLabel("Popup_Label");
    }

    /// <summary>
    /// 顶部显示玩家的金币
    /// </summary>
    public void SetTopUI()
    {
        m_pMoneyLabel.text = SingleTon.MyChar.m_dwMoney.ToString();
    }

    public void OnGlobalPopup(string msg, bool bYesNo, int nType)
    {
        m_pPopupLabel.text = msg;
    }
}

public class FightingUI : UIScene
{
    UILabel m_pTitleLabel;
    UILabel m_pTextLabel;

    void Awake()
    {
        m_pTitleLabel = AddLabel("PopupTitle_Label");
        m_pTextLabel = AddLabel("PopupText_Label");
    }

    public void OpenTextPopup(string title, string text, int nType, bool bAutoClose)
    {
        m_pTitleLabel.text = title;
        m_pTextLabel.text = text;
    }
}
