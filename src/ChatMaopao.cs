/*
 * Shows chat bubble text one message at a time. AddMSG queues messages, and Update moves the next
 * one into the label and plays the bubble animation only while no animation is running.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 聊天气泡
/// </summary>
public class ChatMaopao : MonoBehaviour
{

    public Animation animation;
    /// <summary>
    /// 说话的文字
    /// </summary>
    public UILabel textLabel;
    /// <summary>
    /// 气泡的样子
    /// </summary>
    public GameObject goStata1;
    /// <summary>
    /// 气泡的样子
    /// </summary>
    public GameObject goStata2;
    private bool Change;

    private string tmpMsg = string.Empty;

    private List<string> strList = new List<string>();

    void Update()
    {
        if (strList.Count > 0 && !animation.isPlaying)
        {
            this.textLabel.text = Replace(strList[0]);
            strList.RemoveAt(0);
            animation.Play("ChatAnimation_cross1");
        }
    }

    /// <summary>
    /// Drops null and any message equal to the last one accepted. Only that one message is
    /// remembered, so "a", "a", "b", "a" queues "a", "b", "a".
    /// </summary>
    public void AddMSG(string Msg)
    {
        if (Msg != null && !tmpMsg.Equals(Msg))
        {
            this.strList.Add(Msg);
            tmpMsg = Msg;
        }
    }
    private void AnimationFinish()
    {
        textLabel.text = string.Empty;
    }
    public void ChangeStata(bool show1)
    {
    }
    /// <summary>
    /// 替换文字
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string Replace(string str)
    {
        // Longer text is cut to 45 characters plus four dots, so a 50-character message becomes 49
        // characters.
        if (str.Length > 45)
        {
            str = str.Substring(0, 45);
            str += "....";
        }
        return str;
    }
}
