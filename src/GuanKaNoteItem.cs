/*
 * Holds a map node's guanka info and plays the node's Animation as a coroutine, which ends when
 * the animation stops, or at once if the node has none.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 关卡地图上的关卡节点
/// </summary>
public class GuanKaNoteItem : MonoBehaviour
{
    public GuankaMapInfo guanka;

    /// <summary>
    /// 新关卡开启动画
    /// </summary>
    public IEnumerator PlayNodeAnimation()
    {
        Animation ani = GetComponent<Animation>();
        if (ani != null)
        {
            ani.Play();
            while (ani.isPlaying)
            {
                yield return null;
            }
        }
    }
}
