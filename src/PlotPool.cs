/*
 * Loads the plot table and turns each row's packed text into a ready list of dialogue lines,
 * grouped by stage. Read fetches rows through XmlHelper, turns escaped line breaks into real ones,
 * parses nationalities, then calls SetDialogue. SetDialogue splits the lines with SplitWords and
 * SplitDialogue and fills in speaker details, then ReplaceWildcard swaps the name placeholders.
 * All lookup state lives in the static TableInfo, so GetInfo only sees data after Read has
 * finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class PlotPool : IDatabase
{
    private static Dictionary<int, PlotInfo> AllyTable = new Dictionary<int, PlotInfo>();
    private static Dictionary<int, PlotInfo> AxisTable = new Dictionary<int, PlotInfo>();
    /// <summary>
    /// Position matters here: ReplaceWildcard uses entry i for NPC i, so {n1} sits at index 1, and
    /// {my} at index 0 is never used there.
    /// </summary>
    private string[] Const_Word = new string[] { "{my}", "{n1}", "{n2}", "{n3}", "{n4}", "{n5}" };
 
    /// <summary>
    /// Maps a stage id to its plot rows in file order; GetInfo treats position 0 as the first entry
    /// and position 1 as the second.
    /// </summary>
    private static Dictionary<int, List<PlotInfo>> TableInfo = new Dictionary<int,List<PlotInfo>>();

    public static string[] WILD_CARD = new string[]
        {
            "{my}",
            "{n1}",
            "{n2}",
            "{n3}",
            "{n4}",
            "{n5}",
        };

    public override IEnumerator Read()
    {
        // Cleared first so that a reread does not append duplicate rows to the existing stage
        // lists.
        TableInfo.Clear();
        PlotInfo info = new PlotInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/plot", true));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            info = (PlotInfo)obj;
            // Turns the two-character sequence backslash-n stored in the data into a real line
            // break before the lines are split.
            info.dialogue = info.dialogue.Replace("\\n", "\n");
            if (info.nationality != null)
            {
                // Nationalities are $-separated integers, one per NPC, in the same order as
                // npcName; a non-numeric entry makes int.Parse throw.
                string[] nationalityStr = info.nationality.Split(new char[] { '$' });
                for (int i = 0; i < nationalityStr.Length; i++)
                {
                    info.nationalityList.Add(int.Parse(nationalityStr[i]));
                }
            }
            // Must run after nationalityList is filled, because SetDialogue reads that list by
            // speaker index.
            SetDialogue(info);
            if (!TableInfo.ContainsKey(info.guanKaId))
            {
                List<PlotInfo> list = new List<PlotInfo>();
                list.Add(info);
                TableInfo.Add(info.guanKaId, list);
            }
            else
            {
                TableInfo[info.guanKaId].Add(info);
            }
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// 根据关卡ID读取对话任务
    /// </summary>
    public static PlotInfo GetInfo(int GuanKaId, int TimeId)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        if (TableInfo.ContainsKey(GuanKaId))
        {
            // TimeId 1 picks the first row. Any other value picks the second row, falling back to
            // the first when the stage has only one. An unknown stage returns null.
            if (TimeId == 1)
            {
                return TableInfo[GuanKaId][0];
            }
            else
            {
                if (TableInfo[GuanKaId].Count >= 2)
                {
                    return TableInfo[GuanKaId][1];
                }
                else
                {
                    return TableInfo[GuanKaId][0];
                }
            }
        }
        return null;
    }

    private Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }

    /// <summary>
    /// Splits on '$' and replaces only entries that are exactly {my} or {defaultName}; a
    /// placeholder inside a longer entry is left as it is.
    /// </summary>
    public string[] SplitWords(string str)
    {
        string[] words = str.Split(new char[] { '$' });

        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == "{my}")
            {
                words[i] = "我";
            }
            else if (words[i] == "{defaultName}")
            {
                words[i] = "我";
            }
        }

        return words;
    }

    /// <summary>
    /// Separates a speaker tag from its text, e.g. "{n2}|Fire!" gives ["{n2}", "Fire!"].
    /// </summary>
    public string[] SplitDialogue(string str)
    {
        string[] words = str.Split(new char[] { '|' });
        return words;
    }

    public void SetDialogue(PlotInfo plotInfo)
    {
        plotInfo.Dialogue_List.Clear();
        string[] npcName = SplitWords(plotInfo.npcName);
        string[] npcImage = SplitWords(plotInfo.npcImage);
        //对话
        string[] Dialogue_Array = SplitWords(plotInfo.dialogue);
        for (int i = 0; i < Dialogue_Array.Length; i++)
        {
            DialogueInfo dialogueinfo = new DialogueInfo();
            string[] Dialogue_Message = SplitDialogue(Dialogue_Array[i]);
            dialogueinfo.Name = Dialogue_Message[0];
            // Each line must contain a '|', otherwise index 1 does not exist.
            dialogueinfo.Words = Dialogue_Message[1];

            //如果说话是其他人
            if (dialogueinfo.Name != "{my}" && dialogueinfo.Name != "{defaultName}")
            {
                // The speaker number is read from the third character of the tag, e.g. "{n3}"
                // gives 3, which selects npcName[2], npcImage[2] and nationalityList[2]; only
                // single-digit tags can be read this way.
                char temp_index = dialogueinfo.Name[2];
                string temp_indexStr = temp_index.ToString();
                int index = int.Parse(temp_indexStr);
                dialogueinfo.Name = npcName[index - 1];
                dialogueinfo.npcImage = npcImage[index - 1];
                dialogueinfo.nationality = plotInfo.nationalityList[index - 1];
                //如果说话人是1或者3，就是说话人在axis这边
                if (index % 2 == 1)
                {
                    dialogueinfo.Team = 1;
                }
                else
                {
                    // Even numbers, e.g. {n2} or {n4}, go to team 2.
                    dialogueinfo.Team = 2;
                }
            }

            // Runs for every line, including the player's own, so NPC names can appear inside the
            // text of any line.
            ReplaceWildcard(dialogueinfo, npcName);

            plotInfo.Dialogue_List.Add(dialogueinfo);
        }
    }

    public void ReplaceWildcard(DialogueInfo info, string[] paras)
    {
        // Replaces {n1} with paras[0], {n2} with paras[1] and so on; paras may hold at most five
        // names, because Const_Word stops at {n5}.
        for (int i = 1, max = paras.Length; i <= max; ++i)
        {
            info.Words = info.Words.Replace(Const_Word[i], paras[i - 1]);

        }
    }
}
