using UnityEngine;
using System;

/// <summary>
/// Receives payment results from the native pay layer by Unity message; the pay class is told this
/// object's name in Evledex4Unity.Init.
/// </summary>
public class AdPayCallback : MonoBehaviour
{
    Action<string> callback;

    static AdPayCallback mInstance;
    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

	void Awake () {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
	}

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] vet = result.Split(new char[] { ',' });
            // Expects "status,payid,payStr"; with status "1" and fewer than three fields, indexing
            // vet[2] throws.
            if (vet[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + vet[1]);
                Debug.Log("+++AdPayCallback payStr : " + vet[2]);
                if (callback != null)
                {
                    callback(vet[2]);
                    // Cleared after one call so a repeated success message cannot deliver the item
                    // twice.
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(Action<string> action)
    {
        this.callback = action;
    }

}
