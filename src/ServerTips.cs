/// <summary>
/// A text the server sends: "code|p1|p2..." shows the tip of that code with its parameters, anything else as is;
/// a parameter "#id" stands for the string id of Data/string.
/// </summary>
public class ServerTips
{
    private string tip = string.Empty;

    public void SetTip(string str)
    {
        tip = str ?? string.Empty;
        string[] parts = tip.Split('|');
        ushort code;
        if (!ushort.TryParse(parts[0], out code)) return;
        TipInfo info = TipPool.GetTipInfo(code);
        if (info == null) return;
        string[] paras = new string[parts.Length - 1];
        for (int i = 1; i < parts.Length; i++) paras[i - 1] = GetParamsStr(parts[i]);
        info.ReplaceWildcard(paras);
        tip = info.description;
    }

    public string GetTip()
    {
        return tip;
    }

    public static string GetParamsStr(string word)
    {
        int id;
        if (word != null && word.StartsWith("#") && int.TryParse(word.Substring(1), out id) && Config.ConfigString.ContainsKey(id))
        {
            return Config.ConfigString[id];
        }
        return word;
    }
}
