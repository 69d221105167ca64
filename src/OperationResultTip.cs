using UnityEngine;

/// <summary>
/// 操作结果提示窗口
/// </summary>
public class OperationResultTip:MonoBehaviour
{
    public UILabel labTip;

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="tip"></param>
    public void SetContext(string tip)
    {
        labTip.text = tip;
    }

    /// <summary>
    /// 动画结束
    /// </summary>
    public void AnimationFinish()
    {
        Destroy(gameObject);
    }

}
