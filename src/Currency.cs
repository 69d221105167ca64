/*
 * Represents one amount of a typed in-game currency and maps its type to display data. Instance
 * properties and methods switch on the type field to pick a sprite name, an icon texture, an icon
 * name or a localized name from ConfigString. Each map has its own set of cases and falls back to
 * a default for the types it lacks. GetCurrencyListByString builds lists from '$'-separated type
 * and amount strings. ToChineseK formats a number compactly, either in units of ten thousand or
 * with K and M suffixes, depending on the saved language.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 角色身上的货币类型
/// </summary>
public class Currency
{

    /// <summary>
    /// 货币类型
    /// </summary>
    public enum CURRENCY_TYPE : byte
    {
        DIAMOND = 1,            //钻石
        GOLD = 2,               //金币
        STEEL = 3,              //精铁
        OIL = 4,                //军火
        COLORMETAL = 5,         //有色金属
        PRECISIONPART = 6,      //精密零件
        EXP = 7,        // 经验
        FRIENDPOINT = 8,        //友情点
        FEAT = 9,              //功勋
        SCORE = 10,             //积分
        ENERGY = 11,            // 能量    押镖每次消耗25点 上线回复5点能量 每隔15分钟回复5点能量
        PRESTIGE = 13,   //幸运币
        PVP_POINT = 15,         //联盟点
        GUILD_POINT = 16,       //联盟币  捐赠获得
        CAPTAIN_POINT = 17,     //捐赠获得

        /// <summary>
        /// Values are explicit byte codes: 12 and 18 are listed after the others and 14 has no
        /// member. A parsed code of 14, or of anything above 18, yields an undefined value that
        /// every switch below sends to its default.
        /// </summary>
        UNION_OIL = 12,         //联盟石油 勿改
        SailorSoul = 18,         //水手(兵魂) 勿改
    }

    //货币类型
    public CURRENCY_TYPE type;

    //剩余数量
    public int restAmount = 0;

    public string context;

    /// <summary>
    /// Copies only type and restAmount; the target's context is left as it was.
    /// </summary>
    public void CopyTo(Currency currency)
    {
        currency.type = this.type;
        currency.restAmount = this.restAmount;
    }

    /// <summary>
    /// FEAT maps to an empty sprite name, while ENERGY and undefined codes fall back to the GOLD
    /// sprite.
    /// </summary>
    public string spriteName
    {
        get
        {
            switch (type)
            {
                case CURRENCY_TYPE.SailorSoul:
                    return "TY_TB_bh";
                case CURRENCY_TYPE.DIAMOND:
                    return "z_zuanshi0";
                case CURRENCY_TYPE.GOLD:
                    return "z_jinbi0";
                case CURRENCY_TYPE.STEEL:
                    return "z_gangtie0";
                case CURRENCY_TYPE.OIL:
                    return "z_shiyou0";
                case CURRENCY_TYPE.COLORMETAL:
                    return "z_yousejinshu0";
                case CURRENCY_TYPE.PRECISIONPART:
                    return "z_jingmibujian0";
                case CURRENCY_TYPE.EXP:
                    return "z_exp0";
                case CURRENCY_TYPE.PRESTIGE:
                    return "TY_TB_SW";
                case CURRENCY_TYPE.SCORE:
                    return "TY_TB_lj";
                case CURRENCY_TYPE.PVP_POINT:
                    return "jingjichang_sw";
                case CURRENCY_TYPE.GUILD_POINT:
                    return "TY_TB_lmsdb";
                case CURRENCY_TYPE.CAPTAIN_POINT:
                    return "TY_TB_JH";
                case CURRENCY_TYPE.FRIENDPOINT:
                    return "TY_TB_yqds";
                case CURRENCY_TYPE.FEAT:
                    return string.Empty;
                case CURRENCY_TYPE.UNION_OIL:
                    return "TY_TB_shiyou";
                default:
                    return "z_jinbi0";
            }
        }
    }
    /// <summary>
    /// Uses the same table as spriteName, except that FEAT has no case here. It therefore falls
    /// back to the GOLD sprite instead of an empty string.
    /// </summary>
    public static string GetspriteName(CURRENCY_TYPE type)
    {
        switch (type)
        {
            case CURRENCY_TYPE.SailorSoul:
                return "TY_TB_bh";
            case CURRENCY_TYPE.DIAMOND:
                return "z_zuanshi0";
            case CURRENCY_TYPE.GOLD:
                return "z_jinbi0";
            case CURRENCY_TYPE.STEEL:
                return "z_gangtie0";
            case CURRENCY_TYPE.OIL:
                return "z_shiyou0";
            case CURRENCY_TYPE.COLORMETAL:
                return "z_yousejinshu0";
            case CURRENCY_TYPE.PRECISIONPART:
                return "z_jingmibujian0";
            case CURRENCY_TYPE.EXP:
                return "z_exp0";
            case CURRENCY_TYPE.PVP_POINT:
                return "jingjichang_sw";
            case CURRENCY_TYPE.GUILD_POINT:
                return "TY_TB_lmsdb";
            case CURRENCY_TYPE.CAPTAIN_POINT:
                return "TY_TB_JH";
            case CURRENCY_TYPE.PRESTIGE:
                return "TY_TB_SW";
            case CURRENCY_TYPE.SCORE:
                return "TY_TB_lj";
            case CURRENCY_TYPE.FRIENDPOINT:
                return "TY_TB_yqds";
            case CURRENCY_TYPE.UNION_OIL:
                return "TY_TB_shiyou";
            default:
                return "z_jinbi0";
        }
    }

    public string iconTexture
    {
        get
        {
            // EXP, FRIENDPOINT, FEAT, ENERGY and undefined codes have no case and get the default
            // texture.
            switch (type)
            {

                case CURRENCY_TYPE.SailorSoul:
                    return "z_binghun";
                case CURRENCY_TYPE.DIAMOND:
                    return "z_zuanshi";
                case CURRENCY_TYPE.GOLD:
                    return "z_jinbi";
                case CURRENCY_TYPE.STEEL:
                    return "z_gangtie";
                case CURRENCY_TYPE.OIL:
                    return "z_shiyou";
                case CURRENCY_TYPE.COLORMETAL:
                    return "z_yousejinshu";
                case CURRENCY_TYPE.PRECISIONPART:
                    return "z_jingmibujian"; 
                case CURRENCY_TYPE.PVP_POINT:
                    return "jingjichang_sw";
                case CURRENCY_TYPE.GUILD_POINT:
                    return "z_lianmengbi";
                case CURRENCY_TYPE.CAPTAIN_POINT:
                    return "z_jianghun";
                case CURRENCY_TYPE.PRESTIGE:
                    return "z_shengwang";
                case CURRENCY_TYPE.SCORE:
                    return "z_lijuan";
                case CURRENCY_TYPE.UNION_OIL:
                    return "z_shiyoutong";
                default:
                    return "z_jinbi";
            }
        }
    }

    /// <summary>
    /// 取得货币图标名称
    /// </summary>
    /// <returns></returns>
    public string GetIconName()
    {
        // FRIENDPOINT, FEAT, ENERGY and undefined codes have no case and get the default name.
        // UNION_OIL returns the same name as spriteName rather than the one from iconTexture.
        switch (type)
        {

            case CURRENCY_TYPE.SailorSoul:
                return "z_binghun";
            case CURRENCY_TYPE.DIAMOND:
                return "P_zuanshi";
            case CURRENCY_TYPE.GOLD:
                return "P_xiaojinbibao";
            case CURRENCY_TYPE.STEEL:
                return "P_xiaoduitiekuang";
            case CURRENCY_TYPE.OIL:
                return "P_xiaotongshiyou";
            case CURRENCY_TYPE.COLORMETAL:
                return "P_xiaoduiyousejinshu";
            case CURRENCY_TYPE.PRECISIONPART:
                return "P_xiaojingmiyiqibao";
            case CURRENCY_TYPE.PVP_POINT:
                return "jingjichang_sw";
            case CURRENCY_TYPE.GUILD_POINT:
                return "z_lianmengbi";
            case CURRENCY_TYPE.CAPTAIN_POINT:
                return "z_jianghun";
            case CURRENCY_TYPE.EXP:
                return "P_exp";
            case CURRENCY_TYPE.PRESTIGE:
                return "z_shengwang";
            case CURRENCY_TYPE.SCORE:
                return "z_lijuan";
            case CURRENCY_TYPE.UNION_OIL:
                return "TY_TB_shiyou";
            default:
                return "z_jinbi";
        }
    }

    /// <summary>
    /// 获取货币中文名字
    /// </summary>
    public string ChineseName
    {
        get
        {
            // Each known type reads its text from ConfigString at a fixed index. EXP, ENERGY and
            // undefined codes have no case and return the literal fallback text.
            switch (type)
            {
                case CURRENCY_TYPE.SailorSoul://2705	水手
                    return Config.ConfigString[2705];
                case CURRENCY_TYPE.DIAMOND:
                    return Config.ConfigString[628];
                case CURRENCY_TYPE.GOLD:
                    return Config.ConfigString[188];
                case CURRENCY_TYPE.STEEL:
                    return Config.ConfigString[2506];
                case CURRENCY_TYPE.OIL:
                    return Config.ConfigString[2507];
                case CURRENCY_TYPE.COLORMETAL:
                    return Config.ConfigString[2508];
                case CURRENCY_TYPE.PRECISIONPART:
                    return Config.ConfigString[2509];
                case CURRENCY_TYPE.PRESTIGE:
                    return Config.ConfigString[167];
                case CURRENCY_TYPE.SCORE:
                    return Config.ConfigString[2681];
                case CURRENCY_TYPE.FEAT:
                    return Config.ConfigString[2510];
                case CURRENCY_TYPE.PVP_POINT:
                    return Config.ConfigString[865];
                case CURRENCY_TYPE.GUILD_POINT:
                    return Config.ConfigString[2502];
                case CURRENCY_TYPE.CAPTAIN_POINT:
                    return Config.ConfigString[2503];
                case CURRENCY_TYPE.FRIENDPOINT:
                    return Config.ConfigString[2691];
                case CURRENCY_TYPE.UNION_OIL:
                    return Config.ConfigString[3661];
                default:
                    return "未定义的货币";
            }
        }
    }
    /// <summary>
    /// 把字符串转换成货币List
    /// </summary>
    /// <param name="typeStr"></param>
    /// <param name="numStr"></param>
    /// <returns></returns>
    public static List<Currency> GetCurrencyListByString(string typeStr, string numStr)
    {
        List<Currency> list = new List<Currency>();
        // Type and amount strings are split on '$' and paired by position. For example, "1$2" with
        // "100$250" gives DIAMOND 100 and GOLD 250.
        string[] type = typeStr.Split('$');
        string[] num = numStr.Split('$');
        // The type count drives the loop, so fewer amounts than types throws
        // IndexOutOfRangeException, and extra amounts are ignored. A non-numeric or out-of-range
        // piece makes byte.Parse or int.Parse throw.
        for (int i = 0; i < type.Length; i++)
        {
            Currency cur = new Currency();
            cur.type = (Currency.CURRENCY_TYPE)byte.Parse(type[i]);
            cur.restAmount = int.Parse(num[i]);
            list.Add(cur);
        }
        return list;
    }
    /// <summary>
    /// 千变万化
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static string ToChineseK(float param)
    {
        float k = 0;
        // The format depends on the saved CurLanguage preference. Only language data whose
        // isEnglishCurrency is 0 uses ten-thousand units with the ConfigString[40] suffix; missing
        // data or any other flag uses K and M.
        string currentLanguage = PlayerPrefs.GetString("CurLanguage", string.Empty);
        LanguageData data = LanguagePool.GetLanguageData(currentLanguage);
        if (data != null && data.isEnglishCurrency == 0)
        {
            k = param / 10000f;
            // Anything below 10000 prints as the raw number, for example 5000. Exact hundreds
            // below one million print k in full, so 25000 gives 2.5 plus the suffix.
            if (param < 10000 || (param % 100 == 0 && param < 1000000))
            {
                if (k >= 1)
                {
                    return k.ToString() + Config.ConfigString[40];//万
                }
                else
                {
                    return param.ToString();
                }
            }
            else if (param >= 1000000)
            {
                // From one million up, the unit count is truncated to an integer, so 1234567 gives
                // 123 plus the suffix.
                if (k >= 1)
                {
                    return ((int)k).ToString() + Config.ConfigString[40];
                }
                else
                {
                    return ((int)param).ToString();
                }

            }
            else
            {
                // The remaining values keep two decimals by cutting the string two characters
                // after the point, without rounding. For example, 12345 gives k = 1.2345, the
                // point sits at index 1, and Substring(0, 4) yields 1.23.
                int n = 2;
                string str1 = k.ToString() + "0";
                int num = str1.IndexOf('.');
                string str = k.ToString().Substring(0, num + 1 + n) + Config.ConfigString[40];
                return str;
            }
        }
        else
        {
            k = param / 1000f;
            // Same rule in thousands: 500 stays 500, and 2500 gives 2.5K.
            if (param < 1000 || (param % 100 == 0 && param < 1000000))
            {
                if (k >= 1)
                {
                    return k.ToString() + "K";
                }
                else
                {
                    return param.ToString();
                }
            }
            else if (param >= 1000000)
            {
                // Exact millions print as an integer with M, so 3000000 gives 3M. Other values
                // from one million up use two rounded decimals, so 1500000 gives 1.50M.
                if (param % 1000000 == 0)
                {
                    k = param / 1000000f;
                    if (k >= 1)
                    {
                        return ((int)k).ToString() + "M";
                    }
                    else
                    {
                        return ((int)k).ToString();
                    }
                }
                else
                {
                    k = param / 1000000f;
                    if (k >= 1)
                    {
                        return k.ToString("F2") + "M";
                    }
                    else
                    {
                        return param.ToString("F2");
                    }
                }
            }
            else
            {
                // Values between 1000 and one million that are not whole hundreds are cut to two
                // decimals of thousands. For example, 1234 gives 1.23K and 999950 gives 999.95K.
                int n = 2;
                string str1 = k.ToString() + "0";
                int num = str1.IndexOf('.');
                string str = k.ToString().Substring(0, num + 1 + n) + "K";
                return str;
            }
        }
    }
}
