/*
 * One pending purchase, stored as "index&orderId&receipt": index 3, orderId "A1" and receipt "r"
 * give "3&A1&r", and SetData reads that string back.
 */
using UnityEngine;

public class OrderData
{
	public int index;//平台充值档次索引
	public string orderId = string.Empty;	//平台充值号
	public string receipt = string.Empty;	//IOS及安卓平台充值用到

	public override string ToString ()
	{
		return index.ToString() + "&" + orderId + "&" + receipt;
	}

	public void SetData(string str)
	{
		try
		{
			string[] tStr = str.Split('&');
			// Any other field count, such as a receipt containing '&', leaves all fields
			// unchanged. An index that does not parse is logged and likewise changes nothing.
			if(tStr.Length == 3)
			{
				index = int.Parse(tStr[0]);
				orderId = tStr[1];
				receipt = tStr[2];
			}
		}
		catch(System.Exception ex)
		{
			Debug.Log (ex.ToString());
		}
	}
}
