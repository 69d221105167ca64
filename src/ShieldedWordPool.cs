// The words a player may not use in names and chat (Data/shieldedWord, rows with a word field).
using System.Collections;
using System.Collections.Generic;

public class ShieldedWordPool : IDatabase
{
    private class ShieldedWordInfo
    {
        public string word = string.Empty;
    }

    /// <summary>
    /// Empty words are never added: every string contains the empty string, so one would make
    /// IsHaveShieldWorld match everything.
    /// </summary>
    private static List<string> words = new List<string>();

    public override IEnumerator Read()
    {
        // Clearing first lets ReRead rebuild the list without duplicates.
        words.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new ShieldedWordInfo(), "Data/shieldedWord", true));
        foreach (object o in XmlHelper.GetInstance().alList)
        {
            string w = ((ShieldedWordInfo)o).word;
            if (!string.IsNullOrEmpty(w)) words.Add(w);
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static bool IsHaveShieldWorld(string str)
    {
        if (string.IsNullOrEmpty(str)) return false;
        foreach (string w in words)
        {
            // Plain case-sensitive substring test, so a word "ab" also matches inside "xaby".
            if (str.Contains(w)) return true;
        }
        return false;
    }

    /// <summary>str with each shielded word replaced by stars.</summary>
    public static string CheckStr(string str)
    {
        if (string.IsNullOrEmpty(str)) return str;
        foreach (string w in words)
        {
            // Words are replaced in list order, so an earlier replacement can hide a later word.
            // With words "ab" then "bc", "abc" becomes "**c".
            if (str.Contains(w)) str = str.Replace(w, new string('*', w.Length));
        }
        return str;
    }
}
