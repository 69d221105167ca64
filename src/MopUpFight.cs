/*
 * Holds the result of one MopUp round (round number, exp, points, currencies and goods won), which
 * MopUpItem reads.
 */
using System.Collections.Generic;
using UnityEngine;



public class MopUpFight
{	
	public int fightNum;
	public int exp;
	public int point; 
	public List<Currency>	currencyList = new List<Currency>();
	public List<MopUpGoodsInfo> mopUpGoodsInfoList = new List<MopUpGoodsInfo>();
	public  List<MopUpGoodsInfo> GetMopUpGoodsInfoList(){
		return mopUpGoodsInfoList;
	}
}
