/*
 * Holds a word list that starts empty, a step number and contents.
 */
using System.Collections.Generic;

public class OfficerWordInfo
{
    public List<string> WordList=new List<string>();
    public int step;
    public string contents;
}
