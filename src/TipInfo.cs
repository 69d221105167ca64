using System.Collections.Generic;

/// <summary>
/// A row of Data/tips: the text shown for a code. Wildcards {0}, {1}... in the text take the parameters in order.
/// </summary>
public class TipInfo
{
    public ushort code;
    /// <summary>0: a float tip; 2: a hint shown while loading.</summary>
    public byte type;
    public string tittle = string.Empty;
    public string description = string.Empty;
    public string icon = string.Empty;
    public string aButtonText = string.Empty;
    public string bButtonText = string.Empty;

    public TipInfo Clone()
    {
        return (TipInfo)MemberwiseClone();
    }

    /// <summary>str with {0}, {1}... replaced by paras.</summary>
    public static string ReplaceWildcard(string str, params string[] paras)
    {
        if (str == null || paras == null) return str;
        for (int i = 0; i < paras.Length; i++) str = str.Replace("{" + i + "}", paras[i]);
        return str;
    }

    public void ReplaceWildcard(string[] paras)
    {
        description = ReplaceWildcard(description, paras);
    }

    /// <summary>Replaces each of words in the text by the matching one of newWords.</summary>
    public void ReplaceWildcard(string[] words, IList<string> newWords)
    {
        for (int i = 0; i < words.Length && i < newWords.Count; i++) description = description.Replace(words[i], newWords[i]);
    }
}
