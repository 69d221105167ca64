/*
 * Fills one repair row from a GuildWarShip: the name, hp as a percent, and its repair costs joined
 * with commas.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 公会战维修：一艘船的血量与维修消耗
/// </summary>
public class GuildWarRepairShipItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel hpLabel;
    public UILabel costLabel;

    GuildWarShip data;

    public void SetItem(GuildWarShip tData)
    {
        data = tData;
        nameLabel.text = data.ship != null ? data.ship.shipName : string.Empty;
        // Example: hp 7560 / 100 = 75.6, formatted with no decimals as "76%".
        hpLabel.text = (data.hp / 100f).ToString("f0") + "%";
        List<string> costs = new List<string>();
        // A ship at full hp shows an empty cost label.
        if (data.hp < 10000)
        {
            foreach (Currency currency in data.currencyList)
            {
                costs.Add(currency.type + " " + currency.restAmount);
            }
        }
        costLabel.text = string.Join(", ", costs.ToArray());
    }
}
