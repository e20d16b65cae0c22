// Stand-in for UnityScript's runtime Array (UnityScript.Lang), written for this project from its
// callers because Unity can't be had here.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();

		public void Add(object item) { items.Add(item); }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
