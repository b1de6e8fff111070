namespace LightWaveCLR.Browser
{
	using System.Collections.Generic;

	/// <summary>
	/// The waves of the processing steps, oldest first: the current entry, and above it the
	/// entries that Undo has stepped back from. At most depth entries are kept.
	/// </summary>
	public class UndoStack
	{
		private List<LightWavePlus> entries = new List<LightWavePlus>();
		private int current = -1;
		private int depth;

		public UndoStack(int depth)
		{
			this.depth = depth;
		}

		public LightWavePlus LightWavePlus
		{
			get
			{
				return current >= 0 ? entries[current] : null;
			}
		}

		public LightWave LightWave
		{
			get
			{
				return LightWavePlus?.LightWave;
			}
		}

		public int Count
		{
			get
			{
				return entries.Count;
			}
		}

		public int Id
		{
			get
			{
				return current;
			}
		}

		public bool CanUndo
		{
			get
			{
				return current > 0;
			}
		}

		public bool CanRedo
		{
			get
			{
				return current < entries.Count - 1;
			}
		}

		public string Text
		{
			get
			{
				return LightWavePlus.Text;
			}
			set
			{
				LightWavePlus.Text = value;
			}
		}

		public void SetNewLightWave(LightWave lw)
		{
			Clear();
			entries.Add(new LightWavePlus(lw, 0));
			current = 0;
		}

		public void Undo()
		{
			if (CanUndo)
				current--;
		}

		public void Redo()
		{
			if (CanRedo)
				current++;
		}

		/// <summary>
		/// A copy of the current wave becomes the new current entry, for the next step to change;
		/// false where the copy cannot be made.
		/// </summary>
		public bool Duplicate()
		{
			LightWave copy;
			try
			{
				copy = new LightWave(LightWave);
			}
			catch (LightWaveException)
			{
				return false;
			}
			LightWavePlus plus = new LightWavePlus(copy, current + 1);
			plus.Text = LightWavePlus.Text;
			plus.Selected = LightWavePlus.Selected;
			entries.Insert(++current, plus);
			if (entries.Count > depth)
			{
				Remove(0);
			}
			return true;
		}

		/// <summary>
		/// Drops the copy that Duplicate made, going back to the entry it was made from.
		/// </summary>
		public void CancelDuplicate()
		{
			if (CanUndo)
			{
				Remove(current);
			}
		}

		public void DisposeCurrentToTop()
		{
			while (CanRedo)
			{
				Remove(entries.Count - 1);
			}
		}

		public void Clear()
		{
			while (entries.Count > 0)
			{
				Remove(entries.Count - 1);
			}
		}

		private void Remove(int index)
		{
			entries[index].Dispose();
			entries.RemoveAt(index);
			if (current >= index)
				current--;
			for (int i = index; i < entries.Count; i++)
				entries[i].Id = i;
		}
	}
}
