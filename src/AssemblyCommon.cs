/// <summary>
/// Extension methods that give lists array-style operations: shift, unshift, push, pop, slice and
/// copy, plus setLength, fillWithObjects, a repeatable random shuffle and a nearest-object search
/// over FlxMover lists. slice and copy return new lists, getClosest only reads, and the other list
/// methods change the list they extend in place. A second static class adds string helpers for
/// length, indexing and counting one-character matches.
/// </summary>
public static class ListExtension {

	public static void fillWithObjects (this System.Collections.IList ts, int count, UnityEngine.Object obj) {
		for (int i = 0; i < count; ++i) {
			ts.Add (obj);
		}
	}

/// <summary>
/// Removes and returns the first element, moving the rest down by one; on an empty list the ts[0]
/// read throws instead of returning a default.
/// </summary>
public static T shift<T> (this System.Collections.Generic.IList<T> ts) {
			var item = ts [0];
			ts.RemoveAt (0);
			return item;
	}

	public static void unshift (this System.Collections.IList ts, object element) {
		ts.Insert (0, element);
	}

	public static void push (this System.Collections.IList ts, object element) {
		ts.Insert (ts.Count, element);
	}

	/// <summary>
	/// Unlike shift, an empty list is tolerated: nothing is removed and default(T) comes back,
	/// which is null for reference types.
	/// </summary>
	public static T pop<T> (this System.Collections.Generic.IList<T> ts) {
		T item = default(T);
		if (ts.Count > 0) {
			item = ts [ts.Count - 1];
			ts.RemoveAt (ts.Count - 1);		
		}
		return item;
	}

	public static System.Collections.Generic.List<T> slice<T> (this System.Collections.Generic.List<T> ts, int startIndex, int endIndex) {
		System.Collections.Generic.List<T> slice = new System.Collections.Generic.List<T> ();
		// A negative start widens the end by the same amount before moving the start to 0, so
		// start -2, end 3 becomes start 0, end 5; the end is then capped at Count, so the loop
		// never reads past the list, and end <= start gives an empty slice.
		if (startIndex < 0) {
			endIndex += startIndex * -1;
			startIndex = 0;
		}

		if (endIndex > ts.Count) {
			endIndex = ts.Count;
		}
		for (int i = startIndex; i < endIndex; ++i) {
			slice.Add (ts [i]);
		}
		return slice;
	}

	public static void Shuffle<T> (this System.Collections.Generic.IList<T> ts, int amount = -1) {
		var count = ts.Count;
		var last = count - 1;
		// -1 (the default) means one pass. Each pass swaps every position i with a random index
		// from i to the last element, because Random.Range's int overload excludes its upper
		// bound; amount 0 leaves the list untouched.
		if (amount == -1) {
			amount = 1;
		}

		for (var j = 0; j < amount; ++j) {
			for (var i = 0; i < last; ++i) {
				var r = UnityEngine.Random.Range (i, count);
				var tmp = ts [i];
				ts [i] = ts [r];
				ts [r] = tmp;
			}
		}
	}

	public static System.Collections.Generic.List<T> copy<T> (this System.Collections.Generic.IList<T> ts) {
		var count = ts.Count;
		var len = count;
		System.Collections.Generic.List<T> newTs = new System.Collections.Generic.List<T> ();
	
		for (int i = 0; i < len; ++i) {
			T item = ts [i];
			newTs.Add (item);
		}
		return newTs;
	}

	public static U getClosest<U> (this System.Collections.Generic.IList<U> ts, float x, float y) where U : FlxMover {
		U closest = null;
		float closestDistance = 1e8f;
		for (int i = 0; i < ts.Count; ++i) {
			U curr = ts [i];
			if (curr != null && curr.exists && curr.distanceTo (x, y) < closestDistance) {
				closest = null;
				closest = curr;
				closestDistance = curr.distanceTo (x, y);
			}
		}

		return closest;
	}

	public static void setLength<T> (this System.Collections.Generic.List<T> array, int newLength) where T : class {
		if (newLength < 0) {
			return;
		}
		var len = array.Count;
		var toAdd = newLength - len;
		var absAdd = UnityEngine.Mathf.Abs (toAdd);
		if (toAdd != 0) {
			for (int i = 0; i < absAdd; i++) {
				if (toAdd < 0) {
					array.RemoveAt (array.Count - 1);
				} else {
					array.Add (null);
				}
			}
		}
	}
}


public static class StringExtension {
	public static int Count (this string ts) {
		return ts.Length;
	}

	public static char charAt (this string ts, int index) {
		return ts [index];
	}

	public static int charCount (this string ts, string ch) {
		int count = 0;
		for (int i = 0; i < ts.Length; ++i) {
			if (ts [i].ToString () == ch) {
				count++;
			}
		}
		return count;
	}
}
