/*
 * Loads language rows from Data/language through XmlHelper into a static table keyed by name, then
 * serves lookups by name, a full list and the default entry. The static getters return nothing
 * useful until Read has finished. ReRead simply runs Read again, which clears the table first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LanguagePool : IDatabase
{
    private static Dictionary<string, LanguageData> languageTable = new Dictionary<string, LanguageData>();

    public override IEnumerator Read()
    {
        languageTable.Clear();

        LanguageData languageInfo = new LanguageData();
        // The passed instance only tells XmlHelper the row type; the parsed rows are read from
        // alList after the coroutine ends.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(languageInfo,"Data/language"));
        List<object> data = XmlHelper.GetInstance().alList;

        foreach (System.Object item in data)
        {
            languageInfo = (LanguageData)item;

            // Rows with id 0 are skipped; Add throws on a repeated name, which stops the load
            // partway.
            if (languageInfo.id != 0)
            {
                languageTable.Add(languageInfo.name,languageInfo);
            }

        }

    }
    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static List<LanguageData> GetLanguageList()
    {
        List<LanguageData> _list = new List<LanguageData>();
        foreach (var item in languageTable.Values)
        {
            _list.Add(item);
        }
        return _list;
    }

    public static LanguageData GetLanguageData(string name)
    {
        if (languageTable.ContainsKey(name))
        {
            return languageTable[name];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Returns the first entry with isDefult 1 in dictionary enumeration order, or null if none has
    /// it.
    /// </summary>
    public static LanguageData GetDefultLanguage()
    {
        foreach (var item in languageTable.Values)
        {
            if (item.isDefult == 1)
            {
                return item;
            }
        }
        return null;
    }
}
