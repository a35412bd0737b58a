/*
 * Keeps its members as the keys of a Dictionary whose values are always null, so the key hashing
 * and equality of the dictionary give uniqueness and fast lookup. Contains, Remove, Count and
 * enumeration pass straight through to the dictionary or its key collection. IntersectsWith walks
 * the smaller of the two sets and looks each element up in the larger one.
 */
using System;
using System.Collections.Generic;

namespace SolbeRia.Utilities.Collections
{
	/// <summary>
	/// Generic collection class similar to the HashSet class of Linq.
	/// </summary>
	/// <remarks>
	/// Contains no duplicates, and provides set methods like IntersectWith.
	/// </remarks>
	/// 
	/// http://stackoverflow.com/questions/883477/hashsett-in-net-framework-3-5/1531117#1531117
	/// http://www.codeproject.com/KB/dotnet/BCLCollectionClasses.aspx
	public class Set<T>: ICollection<T>
	{
		/// <summary>
		/// The keys are the members. The values are never read.
		/// </summary>
		Dictionary<T, object> m_Set;

		public Set()
		{
			m_Set = new Dictionary<T, object>();
		}

		public Set(IEnumerable<T> elts): this()
		{
			foreach (T elt in elts)
			{
				// The indexer assignment is used instead of Dictionary.Add, so a duplicate
				// overwrites its own entry instead of throwing.
				m_Set[elt] = null;
			}
		}

		#region ICollection<T> Members

		public void Add(T item)
		{
			m_Set[item] = null;
		}

		public void Clear()
		{
			m_Set.Clear();
		}

		public bool Contains(T item)
		{
			return m_Set.ContainsKey(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			foreach (T elt in m_Set.Keys)
			{
				// There is no bounds check. The array needs Count free slots from arrayIndex
				// onward.
				array[arrayIndex++] = elt;
			}
		}

		public int Count
		{
			get
			{
				return m_Set.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public bool Remove(T item)
		{
			return m_Set.Remove(item);
		}

		#endregion

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			return m_Set.Keys.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_Set.Keys.GetEnumerator();
		}

		#endregion

		public bool IntersectsWith(Set<T> other)
		{
			// If other has 3 elements and this set has 1000, the loop does at most 3 lookups
			// instead of 1000.
			if (other.Count <= m_Set.Count)
			{
				foreach (T elt in other)
				{
					if (m_Set.ContainsKey(elt))
					{
						return true;
					}
				}
			}
			else
			{
				// This reads other's dictionary directly, because a private field is visible
				// across instances of the same class.
				Dictionary<T, object> otherSet = other.m_Set;
				foreach (T elt in m_Set.Keys)
				{
					if (otherSet.ContainsKey(elt))
					{
						return true;
					}
				}
			}
			return false;
		}

		public void Add(IEnumerable<T> elts)
		{
			foreach (T elt in elts)
			{
				m_Set[elt] = null;
			}
		}
	}
}
