/*
 * Plays page-turn animations around a page change on the UIItemPagePool given by
 * SetUIItemPagePool. Each turn plays a start clip, waits for it to finish and changes the page. It
 * then plays an end clip, waits again, snaps the animated object back to x = 0 and toggles that
 * object off and on.
 */
using UnityEngine;
using System.Collections;

public class UIItemDropPage :MonoBehaviour
{
    UIItemPagePool itemPagePool;

    public Animation pageAni;

    //向上翻页
    public void PageUp()
    {
        // SetUIItemPagePool must be called first; the pool decides whether a previous page exists.
        if(itemPagePool.IsCanSubPage())
        {
            StartCoroutine(PageUpE());
        }
    }
    public IEnumerator PageUpE()
    {
        pageAni.Play("PageUpStart");
        
        // The wait also ends if this object is destroyed or hidden or the Animation is gone, so
        // the page change below still runs.
        while(gameObject!=null&&gameObject.activeSelf&&pageAni!=null&& pageAni.isPlaying)
        {
            yield return 1;
        }
        // The page changes only after the start clip has finished and before the end clip plays.
        itemPagePool.SubPage();
        if (gameObject != null && gameObject.activeSelf&&pageAni!=null)
        {
            pageAni.Play("PageUpEnd");
        }

        while (pageAni.isPlaying)
        {
            yield return 1;
        }
        if(pageAni.transform.localPosition.x!=0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z); 
        }
        // After x is reset, the object is deactivated and reactivated in the same frame.
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    //向下翻页
    public void PageDown()
    {
        // Only starts the turn when the pool reports that a next page exists.
        if (itemPagePool.IsCanAddPage())
        {
            StartCoroutine(PageDownE());
        }
    }
    public IEnumerator PageDownE()
    {
        pageAni.Play("PageDownStart");

        while (gameObject != null&&gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        // Same order as PageUpE, moving forward one page instead of back.
        itemPagePool.AddPage();
        if (gameObject != null && gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageDownEnd");
        }
        while (pageAni.isPlaying)
        {
            yield return 1;
        }
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z); 
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    public void SetUIItemPagePool(UIItemPagePool tItemPagePool)
    {
        itemPagePool = tItemPagePool;
    }
}
