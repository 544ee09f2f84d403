/*
 * Defines a product whose purchased state comes only from its unlock conditions. IsPurchased is
 * true as soon as any entry in the condition map unlocks. Implicit always unlocks and None never
 * does, so the stored integer values do not change the result.
 */
using System.Collections.Generic;

namespace Purchasing
{
	public abstract class UnlockableProduct : Product
	{
		public enum UnlockCondition
		{
			None,
			Implicit
		}

		protected Dictionary<UnlockCondition, int> _unlockConditions;

		protected UnlockableProduct(string id, string name, bool isConsumable, Dictionary<Currency, int> prices, Dictionary<UnlockCondition, int> unlockConditions) : base(id, name, isConsumable, prices)
		{
			_unlockConditions = unlockConditions;
		}

		public bool UnlockedViaProgress()
		{
			// An empty map gives false; a null map throws when the loop starts.
			foreach( KeyValuePair<UnlockCondition, int> entry in _unlockConditions )
			{
				if( UnlockedViaProgress(entry.Key, entry.Value) )
				{
					return true;
				}
			}
			return false;
		}

		public override bool IsPurchased()
		{
			return UnlockedViaProgress();
		}

		public bool UnlockedViaProgress(UnlockCondition condition, int value)
		{
			switch(condition)
			{
				case UnlockCondition.None:
					return false;
				case UnlockCondition.Implicit:
					return true;
				default:
					return false;
			}
		}
	}
}
