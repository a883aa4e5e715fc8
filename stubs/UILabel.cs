// Stand-in for NGUI's UILabel: keeps its text; setting it prints the label's name and text, the
// renderer's part.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            mText = value;
            Debug.Log("[label] " + gameObject.name + ": " + value);
        }
    }
}
