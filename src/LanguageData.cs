/*
 * Row of the language table loaded by LanguagePool; isDefult equal to 1 marks the default
 * language.
 */
using UnityEngine;

public class LanguageData 
{
    public int id;
    public string name = string.Empty;
    public string visName = string.Empty;
    public int isDefult;
    public string icon = string.Empty;

    public int isEnglishCurrency = 1;
    public int isEnglishName = 1;
}
