using UnityEngine;
using System.Collections.Generic;

public static class GlobalData
{
    /// <summary>
    /// 看广告得到的鱼饵加成
    /// </summary>
    public static bool ADLureEffect = false;

    public static TemplateMgr g_MessageTemplateMgr = new TemplateMgr("MessageTemplate");
    public static TemplateMgr g_UITemplateMgr = new TemplateMgr("UITemplate");

    /// <summary>
    /// The one screen of type T, made on first request on a GameObject of its own.
    /// </summary>
    public static T GetUIScene<T>() where T : UIScene, new()
    {
        GameObject go = GameObject.Find(typeof(T).Name);
        if (go == null)
        {
            go = new GameObject(typeof(T).Name);
            go.AddComponent<T>();
        }
        return go.GetComponent<T>();
    }
}

/// <summary>
/// Texts by id, from Resources/name.txt: one line per id, the id then one text per language,
/// separated by tabs.
/// </summary>
public class TemplateMgr
{
    Dictionary<int, string[]> m_Templates = new Dictionary<int, string[]>();

    public TemplateMgr(string name)
    {
        foreach (string line in Resources.Load<TextAsset>(name).text.Split('\n'))
        {
            string[] vet = line.TrimEnd('\r').Split('\t');
            if (vet.Length > 1)
            {
                m_Templates[int.Parse(vet[0])] = vet;
            }
        }
    }

    public string GetTemplate(int id, int language)
    {
        return m_Templates[id][language + 1];
    }
}
