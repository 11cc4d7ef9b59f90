using System;
using System.Collections.Generic;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// The rules a Randomizer draws its whole numbers by.
	/// </summary>
	public static class RandomizerRules
	{
		public abstract class RandomRule
		{
			protected int min;
			protected int max;
			protected int lastBlock;
			protected bool hasDrawn;

			internal void Init(int min, int max)
			{
				this.min = min;
				this.max = max;
				Reset();
			}

			internal int Draw()
			{
				lastBlock = Pick();
				hasDrawn = true;
				return lastBlock;
			}

			/// <summary>
			/// The last number drawn.
			/// </summary>
			public int getLastBlock()
			{
				return lastBlock;
			}

			public abstract bool hasNumbersLeft();

			public abstract void Reset();

			protected abstract int Pick();
		}

		/// <summary>
		/// Each number of the range once, in random order, until Reset refills the pool.
		/// </summary>
		public class NoRepeat : RandomRule
		{
			private readonly List<int> left = new List<int>();

			public override bool hasNumbersLeft()
			{
				return left.Count > 0;
			}

			public override void Reset()
			{
				left.Clear();
				for (int i = min; i <= max; i++)
				{
					left.Add(i);
				}
			}

			protected override int Pick()
			{
				int index = UnityEngine.Random.Range(0, left.Count);
				int number = left[index];
				left.RemoveAt(index);
				return number;
			}
		}

		/// <summary>
		/// Never runs out, and never gives the same number twice in a row (unless the range holds
		/// only one number).
		/// </summary>
		public class SemiRandom : RandomRule
		{
			public override bool hasNumbersLeft()
			{
				return min <= max;
			}

			public override void Reset()
			{
			}

			protected override int Pick()
			{
				if (!hasDrawn || min == max || lastBlock < min || lastBlock > max)
				{
					return UnityEngine.Random.Range(min, max + 1);
				}
				// One choice fewer, with the numbers above the last one shifted up over it.
				int number = UnityEngine.Random.Range(min, max);
				return number >= lastBlock ? number + 1 : number;
			}
		}
	}
}
