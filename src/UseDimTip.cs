using UnityEngine;

/// <summary>
/// 确认花费钻石: on OK calls onUseDim; "don't ask again" is kept in PlayerPrefs NextDoTip
/// </summary>
public class UseDimTip : MonoBehaviour
{
    public delegate void OnUseDim();

    /// <summary>确认后执行</summary>
    public static OnUseDim onUseDim;

    public UILabel labDim;
    public UIToggle toggleNoTip;

    public void SetVaule(int useDimNum)
    {
        labDim.text = useDimNum.ToString();
    }

    public void OnOk()
    {
        if (toggleNoTip != null && toggleNoTip.value)
            PlayerPrefs.SetInt("NextDoTip", 1);
        OnUseDim call = onUseDim;
        onUseDim = null;
        NGUITools.Destroy(gameObject);
        if (call != null)
            call();
    }

    public void OnClick()
    {
        onUseDim = null;
        NGUITools.Destroy(gameObject);
    }
}
