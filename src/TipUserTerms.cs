using System.Text;
using UnityEngine;

/// <summary>
/// A tip listing the user terms (UserTermsPool, ids from 1).
/// </summary>
public class TipUserTerms : MonoBehaviour
{
    public UILabel label;

    public void SetVaule()
    {
        StringBuilder sb = new StringBuilder();
        for (int id = 1; UserTermsPool.GetInfo(id) != null; id++)
        {
            if (sb.Length > 0) sb.Append('\n');
            sb.Append(UserTermsPool.GetInfo(id).name);
        }
        if (label != null) label.text = sb.ToString();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
