/*
 * Keeps databanks in an ArrayList in the order they were added and returns them by position, by
 * name ignoring case, or through enumeration and CopyTo.
 */
using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A list of databanks in the order they were added.
	/// </summary>
	public class DatabankCollection : IDatabankCollection
	{
		private ArrayList myDatabanks = new ArrayList();

		public DatabankCollection()
		{
		}

		public DatabankCollection(IDatabank[] databanks)
		{
			// AddRange throws if the array is null, and no check removes duplicate databanks.
			myDatabanks.AddRange(databanks);
		}

		public IDatabank this[int index]
		{
			get { return (IDatabank)myDatabanks[index]; }
		}

		public IDatabank this[string name]
		{
			get
			{
				// Linear search that returns the first databank whose Name matches ignoring case,
				// or null when none does; if two share a name, the one added earlier wins.
				foreach (IDatabank databank in myDatabanks)
				{
					if (string.Equals(databank.Name, name, StringComparison.OrdinalIgnoreCase)) return databank;
				}
				return null;
			}
		}

		public void Add(IDatabank databank)
		{
			myDatabanks.Add(databank);
		}

		public void Remove(IDatabank databank)
		{
			myDatabanks.Remove(databank);
		}

		public void Clear()
		{
			myDatabanks.Clear();
		}

		public int Count
		{
			get { return myDatabanks.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return myDatabanks.SyncRoot; }
		}

		public void CopyTo(Array array, int index)
		{
			myDatabanks.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator()
		{
			return myDatabanks.GetEnumerator();
		}
	}
}
