using UnityEngine;

public static class SingleTon
{
    public static MyCharacter MyChar = new MyCharacter();
}

/// <summary>
/// The player; money and the ad view count are kept in PlayerPrefs.
/// </summary>
public class MyCharacter
{
    public uint m_dwMoney = (uint)PlayerPrefs.GetInt("Money", 0);
    /// <summary>
    /// 当前显示的界面
    /// </summary>
    public UIScene m_pUI;
    /// <summary>
    /// 0: English
    /// </summary>
    public ushort m_wLanguage = 0;
    public int m_nAdViewCount = PlayerPrefs.GetInt("AdViewCount", 0);

    public void SaveMoney()
    {
        PlayerPrefs.SetInt("Money", (int)m_dwMoney);
    }

    public void Save_AdViewCount()
    {
        m_nAdViewCount++;
        PlayerPrefs.SetInt("AdViewCount", m_nAdViewCount);
        Debug.Log("+++ Save_AdViewCount: " + m_nAdViewCount);
    }
}

/// <summary>
/// One instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    static T mInstance;
    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }
}
