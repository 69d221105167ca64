/// <summary>
/// Ids of fixed sentences in Data/string.
/// </summary>
public enum Sentence
{
    SystemReaminTip1 = 7901,
    SystemReaminTip2 = 7902,
}
