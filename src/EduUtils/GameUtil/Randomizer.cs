using System;
using System.Collections;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// Draws whole numbers from min to max inclusive (or indices of a list) by its rule; the default
	/// rule gives each number once until all are used.
	/// </summary>
	public class Randomizer
	{
		private readonly RandomizerRules.RandomRule rule;
		private readonly bool autoReset;

		public Randomizer(int min, int max, bool autoReset = true) : this(new RandomizerRules.NoRepeat(), min, max, autoReset)
		{
		}

		public Randomizer(IList items, bool autoReset = true) : this(0, items.Count - 1, autoReset)
		{
		}

		private Randomizer(RandomizerRules.RandomRule rule, int min, int max, bool autoReset)
		{
			this.rule = rule;
			this.autoReset = autoReset;
			rule.Init(min, max);
		}

		public RandomizerRules.RandomRule randomRule
		{
			get { return rule; }
		}

		public static Randomizer CreateRandomizer<TRule>(int min, int max) where TRule : RandomizerRules.RandomRule, new()
		{
			return new Randomizer(new TRule(), min, max, true);
		}

		public static Randomizer CreateRandomizer<TRule>(IList items) where TRule : RandomizerRules.RandomRule, new()
		{
			return CreateRandomizer<TRule>(0, items.Count - 1);
		}

		public int getRandom()
		{
			return getRandom(autoReset);
		}

		/// <summary>
		/// Draws the next number. An empty pool is refilled first when autoReset, else it throws.
		/// </summary>
		public int getRandom(bool autoReset)
		{
			if (!rule.hasNumbersLeft())
			{
				if (!autoReset)
				{
					throw new InvalidOperationException("The randomizer has no numbers left");
				}
				rule.Reset();
			}
			return rule.Draw();
		}
	}
}
