/*
 * Holds an ordered list of DockingWindow objects. Each indexer and list call takes a lock on the
 * collection itself, and validation turns away anything that is not a DockingWindow.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DockingWindows
{
	public class WindowSet : CollectionBase
	{
		public DockingWindow this[int index]
		{
			get
			{
				DockingWindow retVal;
				lock (this)
				{
					retVal = (DockingWindow)this.List[index];
				}
				return retVal;
			}
			set
			{
				lock (this)
				{
					this.List[index] = value;
				}
			}
		}

		public int Add(DockingWindow value)
		{
			int retVal;
			lock (this)
			{// This will cause an OnInsert event to fire
				retVal = this.List.Add(value);
			}
			return retVal;
		}

		/// <summary>
		/// Each window is added under its own lock, so the range is not added as one atomic step.
		/// </summary>
		public void AddRange(DockingWindow[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				lock (this)
				{
					this.List.Add(values[i]);
				}
			}
		}

		public int IndexOf(DockingWindow value)
		{
			int retVal;
			lock (this)
			{
				retVal = this.List.IndexOf(value);
			}
			return retVal;
		}

		public void Insert(int index, DockingWindow value)
		{
			lock (this)
			{// This will cause an OnInsert event to fire
				this.List.Insert(index, value);
			}
		}

		// This will cause an OnRemove event to fire
		public void Remove(DockingWindow value)
		{
			lock (this)
			{
				this.List.Remove(value);
			}
		}

		public bool Contains(DockingWindow value)
		{
			bool retVal;
			lock (this)
			{
				retVal = this.List.Contains(value);
			}
			return retVal;
		}

		protected override void OnInsert(int index, Object value)
		{
		}

		protected override void OnRemove(int index, Object value)
		{
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
		}

		/// <summary>
		/// The is test is false for null, so null is turned away with the same ArgumentException.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// Subclasses of DockingWindow are accepted as well.
			if (!(value is DockingWindow))
			{
				throw new System.ArgumentException("value must be of type DockingWindow.", "value");
			}
		}
	}
}
