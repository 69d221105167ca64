/*
 * Component holding one GM ask entry. Gm0nlinepanel reads status (any non-zero value shows its
 * reply indicator), the question description and the GM reply text.
 */
using UnityEngine;

public class myAskItemInfo : MonoBehaviour 
{
    public int fornums;
    public string askTitle;
    public string myAskQuestionsDescInfo;    //DESC
    public int getgmReplyState;
    public int askNums;

    public int askSort;
    public int status;
    public int askid;
    public int askType;
    public bool isCheckQuestion;
    public bool isNewInfo = false;
    public string GmReplyDesc;
}
