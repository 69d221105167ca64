/*
 * Shows floating heal, hit, spell and miss numbers as children of this object, built from prefabs
 * loaded through ResManager. Add either merges a new value into a recent matching entry or gets an
 * entry from Create, then sets its font prefix, animation and position. Create reuses a pooled
 * entry or instantiates a new one. Update returns each entry to the pool through Delete once its
 * animation has stopped. mList holds the entries on screen and mUnused holds the hidden ones
 * waiting for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDNumText : MonoBehaviour
{
	public string AddFont;
	public string HitFont;
	public string BigHitFont;
	public string SpellHitFont;
	public string RandomSpellHitFont;
	int counter = 0;
	public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
	public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
	public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));

	public enum NumType
	{
		Add,
		Hit,
		BigHit,
		SpellHit,
		Miss,
		RandomSpellHit
	}

	protected class EntryNum
	{
		public float time;
		public float stay;
		public float offset;
		public float val;
		public UINum label;
		public GameObject obj;
		public float startOffSetX;
		public float startOffSetY;
		public NumType numType;

		/// <summary>
		/// Time when the entry was shown plus its stay duration; Comparison and the sort at the end
		/// of Add order mList by this value.
		/// </summary>
		public float movementStart { get { return time + stay; } }
	}

	List<EntryNum> mList = new List<EntryNum>();

	List<EntryNum> mUnused = new List<EntryNum>();


	/// <summary>
	/// Comparison function that can be used for List&lt;EntryNum&gt;.Sort().
	/// </summary>

	static int Comparison (EntryNum a, EntryNum b)
	{
		if (a.movementStart < b.movementStart) return -1;
		if (a.movementStart > b.movementStart) return 1;
		return 0;
	}
	/// <summary>
	/// Whether there is something to draw.
	/// </summary>

	public bool isVisible { get { return mList.Count > 0; } }

	/// <summary>
	/// Create a new entry that can later be deleted.
	/// </summary>

	EntryNum Create (NumType numType)
	{
		// Only the most recently pooled entry is checked, so a type mismatch creates a new object
		// even if a matching entry sits deeper in mUnused.
		if (mUnused.Count > 0)
		{
			EntryNum b = mUnused [mUnused.Count - 1];

			if (b.numType == numType)
			{
				mUnused.RemoveAt (mUnused.Count - 1);
				// Restarting the timestamp makes Add's one-second merge window count from this
				// reuse.
				b.time = Time.realtimeSinceStartup;

				NGUITools.SetActive (b.obj, true);
				if (b.label != null)
					b.label.enabled = true;

				b.offset = 0;
				mList.Add (b);
				return b;
			}
		}

		EntryNum c = new EntryNum ();
		c.time = Time.realtimeSinceStartup;

		// The miss prefab is never given a UINum, so label stays null for Miss entries.
		if (numType == NumType.Miss)
		{
			GameObject obj = ResManager.LoadExist (Config.ComponentItemPath + Config.UIMiss) as GameObject;
			
			GameObject b = NGUITools.AddChild (gameObject, obj);
			c.obj = b;
		}
		else
		{	
			GameObject obj = ResManager.LoadExist (Config.ComponentItemPath + Config.UINum) as GameObject;
			
			GameObject b = NGUITools.AddChild (gameObject, obj);
			c.obj = b;
			c.label = b.GetComponent<UINum> ();
			// counter gives every newly created label a distinct name.
			c.label.name = counter.ToString ();
		}
		mList.Add (c);
		counter++;
		return c;
	}

	/// <summary>
	/// Delete the specified entry.
	/// </summary>

	void Delete (EntryNum ent)
	{
		// Pooling hides the object instead of destroying it, so Create can reactivate it later.
		mList.Remove (ent);
		mUnused.Add (ent);
		NGUITools.SetActive (ent.obj, false);
	}


	public void Add (object obj, NumType numType, float stayDuration, Vector3 pos, bool isAdd = false, bool isHit = false)
	{
		// A disabled component ignores every request.
		if (!enabled)
			return;

		float time = Time.realtimeSinceStartup;

		bool validNumber = false;
		float number = 0f;

		// Only a boxed float or int counts as a number; any other object leaves number at 0 and
		// skips merging.
		if (obj is float)
		{
			validNumber = true;
			number = (float)obj;
		}
		else if (obj is int)
		{
			validNumber = true;
			number = (int)obj;
		}

		if (validNumber && !isAdd)
		{
			// Zero damage is never shown.
			if (number == 0f)
				return;

			// Walks from the newest entry back and merges into any entry of the same type shown
			// within the last second whose value has the same sign. For example, Hit -30 at 10.0s
			// followed by Hit -20 at 10.6s updates the existing label to -50 and returns.
			for (int i = mList.Count; i > 0; )
			{
				EntryNum ent = mList [--i];

				if (ent.time + 1f >= time)
				{
					if (numType != ent.numType)
						continue;

					if (ent.val != 0f)
					{
						if (ent.val < 0f && number < 0f)
						{
							ent.val += number;
							// The cast truncates, so fractional sums are shown without their
							// fraction.
							ent.label.num = (int)ent.val;
							return;
						}
						else if (ent.val > 0f && number > 0f)
						{
							ent.val += number;
							ent.label.num = (int)ent.val;
							return;
						}
					}
				}
			}
		}

		EntryNum newNum = Create (numType);
		newNum.stay = stayDuration;
		Animation ani = newNum.obj.GetComponent<Animation> ();

		if (validNumber)
		{
			newNum.label.isHit = isHit;
		}
		
		newNum.numType = numType;
		
		switch (numType)
		{
		case NumType.Add:
			newNum.label.Prefix = AddFont;
			if (ani)
				ani.Play ("AddBlood");
			break;
		case NumType.Hit:
			newNum.label.Prefix = HitFont;
			if (ani)
				ani.Play ("BloodNum");
			break;
		case NumType.BigHit:
			newNum.label.Prefix = BigHitFont;
			if (ani)
				ani.Play ("BloodBigNum");
			break;
		case NumType.SpellHit:
			newNum.label.Prefix = SpellHitFont;
			if (ani)
				ani.Play ("SpellNum");
			break;
		case NumType.Miss:
			if (ani)
				ani.Play ("BloodBigNum");
			break;
		case NumType.RandomSpellHit:
			newNum.label.Prefix = RandomSpellHitFont;
			if (ani)
				ani.Play ("SpellNum");
			break;
		default: 
			break;
		}
		

		

		newNum.val = number;

		// pos is a viewport point; for Vector3.zero the entry keeps its stored start offset, which
		// is zero for a new entry and the last position for a reused one.
		if (!pos.Equals (Vector3.zero)) {
			newNum.obj.transform.position = GetComponent<UIFollowTarget> ().uiCamera.ViewportToWorldPoint (pos);

			pos = newNum.obj.transform.localPosition;

			// Snaps the local position to whole units and flattens z before storing it as the
			// start offset.
			pos.x = Mathf.FloorToInt (pos.x);
			pos.y = Mathf.FloorToInt (pos.y);
			pos.z = 0f;

			newNum.obj.transform.localPosition = pos;
			newNum.startOffSetX = newNum.obj.transform.localPosition.x;
			newNum.startOffSetY = newNum.obj.transform.localPosition.y;
		}
		newNum.obj.transform.localPosition = new Vector3 (newNum.startOffSetX, newNum.startOffSetY, 0);
		if (validNumber)
			newNum.label.num = (int)newNum.val;

		mList.Sort (Comparison);
	}

	void OnDisable ()
	{
		// Entries with a label only have the label disabled; entries without one (misses) are
		// returned to the pool.
		for (int i = mList.Count; i > 0; )
		{
			EntryNum ent = mList [--i];

			if (ent.label != null)
			{
				ent.label.enabled = false;
			}
			else
			{
				Delete (ent);
			}
		}
	}

	void Update ()
	{
		float time = RealTime.time;
		float upSpeed = 0.5f;

		for (int i = mList.Count; i > 0; )
		{
			EntryNum ent = mList [--i];

			// Lifetime follows the animation: the entry stays while it plays and is pooled as soon
			// as it stops. The backward loop lets Delete remove items safely.
			if (ent.obj.animation.isPlaying)
			{
				NGUITools.SetActive (ent.obj, true);
			}
			else
			{
				Delete (ent);
			}
		}
	}
}
