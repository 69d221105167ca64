/*
 * Shows an integer as a row of digit sprites named Prefix plus the digit, with optional comma
 * sprites, a sign sprite and alignment. Setting num resets every sprite, fills each one whose
 * index is that digit's power of ten, shows the used ones and calls UpdatePivot to lay them out
 * leftward from the ones digit. Update can roll num up to max and keeps all sprites at mAlpha.
 */
using UnityEngine;


public class UINum : MonoBehaviour {
	/// <summary>
	/// Setting pivot re-lays out at once; writing mPivot directly waits for the next layout.
	/// </summary>
	public UIWidget.Pivot pivot
    {
        get { return mPivot; }
        set 
        {
            mPivot = value;
            UpdatePivot();
        }
    }
    /// <summary>
    /// Highest power of ten handled, so ten digits, which covers any positive int.
    /// </summary>
    public const int MAX = 9;

    public string Prefix;
    public UIWidget.Pivot mPivot;
    public int numOffset;
    public bool isHit;
    public bool isAdd;
    public UISprite[] spriteList;
    public int num
    {
        get { return m_num; }
        set
        { //设置前，清理当前的所有位置和内容
            if (commaList != null)
            {
                for (int i = 0; i < commaList.Length; i++)
                {
                    if (commaList[i] != null)
                        NGUITools.SetActive(commaList[i].gameObject, false);
                }
            }

            if (spriteList != null)
            {
                for (int i = 0; i < spriteList.Length; i++)
                {
                    if (spriteList[i] != null)
                    {
                        spriteList[i].spriteName = Prefix + "0";
                        NGUITools.SetActive(spriteList[i].gameObject, false);
                        spriteList[i].MakePixelPerfect();
                    }

                }
            }

            //初始化数字
            m_num = value;
            int t = m_num;
            int nTemp = 0;
            // nTemp is the digit count, set at the first power not above the value. Example: 4072
            // gives nTemp 4, sprite 3 = 4, sprite 1 = 7, t = 2.
            for (int i = MAX; i > 0; i--)
            {
                int nT = (int)Mathf.Pow(10, i);
                if (t >= nT)
                {
                    if (nTemp == 0)
                        nTemp = i + 1;

                    if (spriteList != null  && spriteList.Length > i && spriteList[i] != null)
                    {

                        spriteList[i].spriteName = Prefix + (t / nT).ToString();
                        spriteList[i].MakePixelPerfect();
                    }

                    t %= nT;
                }

            }
            if (spriteList != null)
            {
                // For values below 10 nTemp stays 0; the ones digit is shown further down.
                for (int i = 0; i < nTemp; i++)
                {
                    if (i < spriteList.Length && spriteList[i] != null)
                    {
                        NGUITools.SetActive(spriteList[i].gameObject, true);
                        spriteList[i].MakePixelPerfect();
                    }
                }
            }

            //输出符号
            if (isHit || isAdd)
            {
                // The sign goes just past the highest digit, at index nTemp.
                nTemp = Mathf.Max(nTemp, 1);
                if (nTemp < spriteList.Length)
                {
                    spriteList[nTemp].spriteName = Prefix + "J";
                    NGUITools.SetActive(spriteList[nTemp].gameObject, true);
                    spriteList[nTemp].MakePixelPerfect();
                }
            }

            if (isComma)
            {
                //输出逗号
                int nTemp1 = (nTemp - 1) / 3 - 1;
                if (nTemp1 >= 0 && commaList != null)
                {
                    for (int i = nTemp1; i >= 0; i--)
                    {
                        if (commaList[i] != null)
                            NGUITools.SetActive(commaList[i].gameObject, true);
                    }
                }
            }


            //输出个位数
            if (spriteList != null && spriteList[0] != null)
            {
                NGUITools.SetActive(spriteList[0].gameObject, true);
                spriteList[0].spriteName = Prefix + t.ToString();
                spriteList[0].MakePixelPerfect();
            }

            //设置对齐问题
            UpdatePivot();
        }
        
    }

    public UISprite[] commaList;
    public bool isComma;

    private int m_num;

  

    public float alpha
    {
        // Reads sprite 0 only; the setter writes every sprite and, with isComma, every comma.
        get {return spriteList[0].alpha; }
        set
        {
            for (int i = 0; i < spriteList.Length; i++)
            {
                spriteList[i].alpha = value;
            }
            if (isComma)
            {
                for (int i = 0; i < commaList.Length; i++)
                {
                    commaList[i].alpha = value;
                }
            }
        }
    }


    public float mAlpha = 1f;
    float speed = 0.02f;
    float DurationTime = 3f;
    int Addnum = 1;
    float time;
    public int max;
    public bool CanRoll;

    private void Update()
    {

        if (CanRoll)
        {
            // Steps by max/29+1 a frame, about thirty frames whatever max is; once num is no
            // longer below max it is set to max.
            if (num < max)
            {
                num = Mathf.Min(num + max / 29 + 1, max);
            }
            else
            {
                num = max;
            }
        }

        // Sprites are written only when mAlpha differs from sprite 0's alpha.
        if (mAlpha != alpha)
        {
            alpha = mAlpha; 
        }
    }
    public void SetNum(int maxnum)
    {
        max = maxnum;
    }
    
    public void UpdatePivot()
    {
        if (spriteList == null)
        {
            return;
        }
        if (spriteList[0] == null)
        {
            return; 
        }
        // Active sprites are placed right to left from x = 0; nx ends as minus the total width,
        // numOffset gaps included.
        int nx = 0;
        for ( int i = 0 ; i < spriteList.Length ; i ++ )
        {
            if ( spriteList[i].gameObject.activeSelf)
            {
                spriteList[i].transform.localPosition =  new Vector3(-spriteList[i].width / 2 + nx,0,0);
                nx -= spriteList[i].width + numOffset;

                if (isComma)
                {
                    // A shown comma, taking half its width, follows every third active sprite: sprite 2
                    // places comma 0, sprite 5 comma 1.
                    int nTemp1 = (i + 1) / 3 - 1;
                    if ((i + 1) % 3 == 0 && nTemp1 < commaList.Length && commaList[nTemp1].gameObject.activeSelf)
                    {
                       commaList[nTemp1].transform.localPosition = new Vector3(-commaList[nTemp1].width / 4 + nx, 0, 0);
                       nx -= commaList[nTemp1].width / 2;
                    }
                }
            }
        }

		// Right leaves the right edge at 0. Three 20-wide digits sit at -10, -30, -50 with nx =
		// -60; Left shifts them to 50, 30, 10, Center to 20, 0, -20.
		switch ( mPivot )
		{
		case UIWidget.Pivot.Right:
			break;
		case UIWidget.Pivot.Left:
        {
            for ( int i = 0; i < spriteList.Length ; i ++)
            {
                spriteList[i].transform.localPosition = new Vector3(spriteList[i].transform.localPosition.x - nx, 0, 0); 
            }
            if (isComma)
            {
                for (int i = 0; i < commaList.Length; i++)
                {
                    commaList[i].transform.localPosition = new Vector3(commaList[i].transform.localPosition.x - nx, 0, 0); 
                }
            }
        }
			break;
        case UIWidget.Pivot.Center:
            {
                for (int i = 0; i < spriteList.Length; i++)
                {
                    spriteList[i].transform.localPosition = new Vector3(spriteList[i].transform.localPosition.x - nx / 2, 0, 0);
                }
                if (isComma)
                {
                    for (int i = 0; i < commaList.Length; i++)
                    {
                        commaList[i].transform.localPosition = new Vector3(commaList[i].transform.localPosition.x - nx / 2, 0, 0);
                    }
                }

            }
            break;
		}

    }

    public int GetSpriteWidth()
    {
        // Same width sum as UpdatePivot, without moving anything, returned as a positive number.
        int nx = 0;
        for (int i = 0; i < spriteList.Length; i++)
        {
            if (spriteList[i].gameObject.activeSelf)
            {
                nx -= spriteList[i].width + numOffset;

                if (isComma)
                {
                    int nTemp1 = (i + 1) / 3 - 1;
                    if ((i + 1) % 3 == 0 && nTemp1 < commaList.Length && commaList[nTemp1].gameObject.activeSelf)
                    {                       
                        nx -= commaList[nTemp1].width / 2;
                    }
                }
            }
        }
        return -nx;
    }
}
