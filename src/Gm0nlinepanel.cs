/*
 * Handles the GM help panel, where the player writes questions in four categories and reads GM
 * replies. The selected QuestionType chooses which title/body input pair is shown, sent and
 * character-counted. id, set in Refresh from the category, tells the per-frame counter which input
 * to trim and count. The ask list and its reply status come from the GmOnLine handler, and Refresh
 * writes pubCurState back to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Gm0nlinepanel : BasePanel
{
    public GameObject askPanel;
    public GameObject ReplyPanel;
    public GameObject askUIBG;
    public GameObject replyUIBG;
    public UILabel titleDesc;
    public UIInput myTitle0, myTitle1, myTitle2, myTitle3;
    public UIInput questionsInfo0;
    public UIInput questionsInfo1;
    public UIInput questionsInfo2;
    public UIInput questionsInfo3;
    public UILabel curServer;
    public GameObject[] itemTitleList;
    public GameObject[] itemDescInfoList;
    public MyAskEnumItem[] itemlist;
    public UILabel asknums;
    public UILabel myAskDesc;
    public UILabel gmReplyDesc;
    public UIGrid GmGrid;
    public UILabel sendnums;
    public GameObject obj;
    public List<MyAskListItem> myasklist = new List<MyAskListItem>();
    public UIItemListPool GmItemListPool = new UIItemListPool();
    public UIPanel gmPanel;
    private float gmPanelY;
    private float gmPanelOffY;
    public UIPanel gm2Panel;
    private float gm2PanelY;
    private float gm2PanelOffY;

    private int maxNums = 500;
    private int _curNums;

    static Gm0nlinepanel instance;
    public static Gm0nlinepanel GetInstance()
    { 
        return instance; 
    }

    private ServerInfo serverInfo;

    static GmOnLineContoller gmonlineController
    {
        get
        {
            return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline);
        }
    }


    private QuestionType qType;
    string strd;
    private int id;

    private ServerInfo _serverInfo
    {
        get
        {
            return AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
        }
    }

    public void Start()
    {
        // Caches the starting y position and clip offset of both scroll panels so RefreshGmPanel
        // can restore them later.
        instance = this;
        strd = Config.ConfigString[1319];
        gmPanelY = gmPanel.transform.localPosition.y;
        gmPanelOffY = gmPanel.clipOffset.y;
        gm2PanelY = gm2Panel.transform.localPosition.y;
        gm2PanelOffY = gm2Panel.clipOffset.y;
    }

    public override IEnumerator Init()
    {
        askPanel.SetActive(true);
        ReplyPanel.SetActive(true);
        askUIBG.SetActive(false);
        replyUIBG.SetActive(false);
        GmItemListPool.Init(Config.GmReplyItems, 5, GmGrid.gameObject);
        GmGrid.Reposition();
        // Covers the case where Init runs before Start has loaded the template.
        if (string.IsNullOrEmpty(strd))
        {
            strd = Config.ConfigString[1319];
        }

        yield break;
    }

    public override IEnumerator Show()
    {
        string str = Config.ConfigString[1317];
        curServer.text = str.Replace("{1}", _serverInfo.Logicname);
        // Zero, which is also the starting value before any Update, shows the full limit of 500. A
        // negative count shows tip 10086 instead.
        if (_curNums == 0)
        {
            titleDesc.text = strd.Replace("{1}", maxNums.ToString());
        }
        else if (_curNums < 0)
        {
            TipManager.GetInstance().ShowTip(10086);
        }
        else
        {
            titleDesc.text = strd.Replace("{1}", _curNums.ToString());
        }
      
        yield break;
    }

    private bool isRemindRefesh = false;
    public override void Refresh()
    {
        List<myAskItemInfo> data = null; 

        string strf1 = Config.ConfigString[6667];
        sendnums.text = strf1.Replace("{1}",gmonlineController.asknums.ToString());
        Debug.Log(sendnums.text+"99999999999999");

        // Exactly one tab is lit and shows its inputs, the one whose index equals qType. id copies
        // that index for updateCharNums.
        for (int i = 0; i < itemlist.Length; i++)
        {
            if (i == (int)qType)
            {
                id = i;
                itemlist[i].SetLight();
                itemTitleList[i].SetActive(true);
                itemDescInfoList[i].SetActive(true);
            }
            else
            {
                itemlist[i].SetDark();
                itemTitleList[i].SetActive(false);
                itemDescInfoList[i].SetActive(false);
            }
        }


        if (gmonlineController.myaskinfo.Count > 0)
        {
            data = gmonlineController.myaskinfo;
            GmItemListPool.Refresh(data, "SetItemValue");
            GmGrid.Reposition();
            // Shows the count against a fixed 10, for example 3 entries gives "3/10".
            asknums.text = (gmonlineController.myaskinfo.Count + "/" + 10).ToString();
        }
        else 
        {
            asknums.text = "0/10";
        }

        // When the list is non-empty, obj ends active and pubCurState true if any entry has a
        // non-zero status, because replied stays true after the first one. For statuses [0, 2, 0]:
        // hidden, then shown, then still shown. An empty list leaves both unchanged.
        bool replied = false;
        for (int i = 0; i < gmonlineController.myaskinfo.Count; i++)
        {
            if (gmonlineController.myaskinfo[i].status == 0 && !replied)
            {
                obj.SetActive(false);
                gmonlineController.pubCurState = false;
                
            }
            else
            {
                replied = true;
                obj.SetActive(true);
                gmonlineController.pubCurState = true;
            }
        }
    }	

    public void RefreshGmPanel()
    {
        // Restores the positions cached in Start, with x forced to 0.
        gmPanel.transform.localPosition = new Vector3(0, gmPanelY, 0);
        gmPanel.clipOffset = new Vector2(0, gmPanelOffY);
        gm2Panel.transform.localPosition = new Vector3(0, gm2PanelY, 0);
        gm2Panel.clipOffset = new Vector2(0, gm2PanelOffY);
    }
    public void OnClose()
    {
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);
    }
    //提交问题
    public void submitQuestions()
    {
		
        isSendAsk = true;
        isGetAsk = false;
        askPanel.SetActive(true);
        // The reply panel is moved to x 1500 rather than deactivated. questionAnswer moves it back
        // to the origin.
        ReplyPanel.gameObject.transform.localPosition = new Vector3(1500, 0, 0);
        askUIBG.SetActive(false);
        replyUIBG.SetActive(false);
    }
    //问题回复
    public void questionAnswer()
    {
        // Sends network message 3481 with no payload before switching to the reply view.
        GameClientNet.NetMsg.SendMsg(3481, null, true);
        isSendAsk = false;
        isGetAsk = true;
        isSetUIbg = true;
        askPanel.SetActive(false);
        ReplyPanel.gameObject.transform.localPosition = new Vector3(0 , 0 , 0);
        askUIBG.SetActive(true);
        replyUIBG.SetActive(true);
    }
    
    bool isSendAsk;
    bool isGetAsk;
    bool isSetUIbg;

    bool isSend;
    /// <summary>
    /// 发送
    /// </summary>
    public void send()
    {
        // Nothing is sent unless the handler's asknums is positive; otherwise tip 10088 is shown.
        if (gmonlineController.asknums > 0)
        {
            switch (qType)
            {
                case QuestionType.BUG :
                    // Each category needs both its title and its body to be non-empty. It sends
                    // the category's numeric value (0 to 3) with them and then clears both inputs.
                    // If either is empty, tip 10087 is shown.
                    if (!string.IsNullOrEmpty(myTitle0.value) && !string.IsNullOrEmpty(questionsInfo0.value))
                    {
                        SystemOptionAction.GetInstance().SendGM(myTitle0.value, questionsInfo0.value,0);
                        myTitle0.value = string.Empty;
                        questionsInfo0.value = string.Empty;
                        isSend = true;
                    }
                    else
                        TipManager.GetInstance().ShowTip(10087);
                    break;
                case  QuestionType.Set :
                    if (!string.IsNullOrEmpty(myTitle1.value) && !string.IsNullOrEmpty(questionsInfo1.value))
                    {
                        SystemOptionAction.GetInstance().SendGM(myTitle1.value, questionsInfo1.value,1);
                        myTitle1.value = string.Empty;
                        questionsInfo1.value = string.Empty;
                        isSend = true;
                    }
                    else
                        TipManager.GetInstance().ShowTip(10087);
                    break;
               case  QuestionType.Charge :
                    if (!string.IsNullOrEmpty(myTitle2.value) && !string.IsNullOrEmpty(questionsInfo2.value))
                    {
                        SystemOptionAction.GetInstance().SendGM(myTitle2.value, questionsInfo2.value,2);
                        myTitle2.value = string.Empty;
                        questionsInfo2.value = string.Empty;
                        isSend = true;
                    }
                    else
                        TipManager.GetInstance().ShowTip(10087);
                    break;
               case  QuestionType.Sugestion :   
                     if (!string.IsNullOrEmpty(myTitle3.value) && !string.IsNullOrEmpty(questionsInfo3.value))
                    {
                        SystemOptionAction.GetInstance().SendGM(myTitle3.value, questionsInfo3.value,3);
                        myTitle3.value = string.Empty;
                        questionsInfo3.value = string.Empty;
                        isSend = true;
                    }
                    else
                        TipManager.GetInstance().ShowTip(10087);
                    break;
               default :
                    break;
            }
            
        }
        else
        {
            TipManager.GetInstance().ShowTip(10088);
        }
    }
    public void getClickItemBT(MyAskListItem _obj, myAskItemInfo GO)
    {
         // Shows the clicked entry's question and GM reply, then re-applies the reply indicator.
         myAskDesc.text = GO.myAskQuestionsDescInfo;
         gmReplyDesc.text = GO.GmReplyDesc;
         goRefresh();
    }

    public void goRefresh()
    {
         // Same indicator rule as Refresh, but it does not touch pubCurState.
         bool replied = false;
         for (int i = 0; i < gmonlineController.myaskinfo.Count; i++)
         {
             if (gmonlineController.myaskinfo[i].status == 0 && !replied)
             {
                 obj.SetActive(false);
             }
             else
             {
                 replied = true;
                 obj.SetActive(true);
             }
         }
    }
    //检查Bug
    public void CheckBug() 
    {
        qType = QuestionType.BUG;
        // Clears the category's inputs, then Refresh lights its tab and sets id so counting
        // follows the new input. The other Check methods follow the same order.
        ShowTitleDesc(qType);
        Refresh();

    }
    //检查设置
    public void CheckSet()
    {
        qType = QuestionType.Set;
        ShowTitleDesc(qType);
        Refresh();
    }

    //检查充值
    public void CheckCharge()
    {
        qType = QuestionType.Charge;
        ShowTitleDesc(qType);
        Refresh();
    }

    //检查建议
    public void CheckSugestion()
    {
        qType = QuestionType.Sugestion;
        ShowTitleDesc(qType);
        Refresh();
    }
    public void Update()
    {
        // Trims and recounts every frame, so pasted text over the limit is cut on the next frame.
        updateCharNums();
    }
    public void updateCharNums()
    {
        // id values 0 to 2 pick those inputs; any other value falls to input 3.
        if (id == 0)
        {
            // Remove(500) keeps the first 500 characters. At exactly 500 the text is unchanged.
            if (questionsInfo0.value.Length >= 500)
            {
                questionsInfo0.value = questionsInfo0.value.Remove(500);
            }

            // Remaining characters: 120 typed gives 500 - 120 = 380.
            _curNums = maxNums - questionsInfo0.value.Length;
        }
        else if (id == 1)
        {
            if (questionsInfo1.value.Length >= 500)
            {
                questionsInfo1.value = questionsInfo1.value.Remove(500);
            }

              _curNums = maxNums - questionsInfo1.value.Length;
        }
        else if (id == 2)
        {
            if (questionsInfo2.value.Length >= 500)
            {
                questionsInfo2.value = questionsInfo2.value.Remove(500);
            }

            _curNums = maxNums - questionsInfo2.value.Length;
        }
        else 
        {
            if (questionsInfo3.value.Length >= 500)
            {
                questionsInfo3.value = questionsInfo3.value.Remove(500);
            }

            _curNums = maxNums - questionsInfo3.value.Length;
        }

        titleDesc.text = strd.Replace("{1}", _curNums.ToString());
      
    }

    public void ShowTitleDesc(QuestionType _curQue)
    {
        // Only the chosen category's title and body are cleared; the other inputs keep their text.
        switch (_curQue)
        {
            case QuestionType.BUG:
                myTitle0.value = string.Empty;
                questionsInfo0.value = string.Empty;
                break;
            case QuestionType.Set :
                    myTitle1.value = string.Empty;
                    questionsInfo1.value = string.Empty;
                break;
            case QuestionType.Charge :
                    myTitle2.value = string.Empty;
                    questionsInfo2.value = string.Empty;
                break;
            case QuestionType.Sugestion :
                    myTitle3.value = string.Empty;
                    questionsInfo3.value = string.Empty;
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// 问题类型
    /// </summary>
    public enum QuestionType : int
    {
        /// <summary>
        /// BUG类
        /// </summary>
        BUG = 0,

        /// <summary>
        /// 系统类
        /// </summary>
        Set = 1,

        /// <summary>
        /// 充值类
        /// </summary>
        Charge = 2,

        /// <summary>
        /// 建议类
        /// </summary>
        Sugestion = 3,
    }

   

}
