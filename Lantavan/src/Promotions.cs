/*
 * Puts a random set of discountable products on sale each day, using the limits and discount tiers
 * in DailyDealOutline. ApplyDailyDiscounts counts the sales already running and tops them up to a
 * count drawn between minSales and maxSales. The random generator is seeded from the UTC day, so
 * every call within a day draws the same sequence. Each chosen product gets a discount picked from
 * weighted tiers that end at tomorrow's local midnight.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public static class DailyDeals 
{
	public interface IDiscountable
	{
        string id { get; set; }
        bool OnSale();
		void ApplyDiscount(float discount, DateTime saleEndDate);

		int GetDiscountTarget();
	}

	/// <summary>
	/// Nullable so that the first read of Outline builds the default once and later reads reuse it.
	/// </summary>
	static DailyDealOutline? _outline;
	public static DailyDealOutline Outline
	{
		get
		{
			if(!_outline.HasValue)
			{
				_outline = DailyDealOutline.Default();
			}
			return _outline.Value;
		}
	}

	static int offset = 0;

	
	public static void ApplyDailyDiscounts(List<IDiscountable> products)
	{
		int currentSales = CurrentSales(products);
		if(currentSales >= Outline.maxSales)
		{ return; }

		// This reseeds Unity's shared generator, so the draws below repeat within a UTC day.
		UnityEngine.Random.seed = System.DateTime.UtcNow.DayOfYear + offset;

		// The integer Range excludes its upper bound, hence the +1. With the default of 3 and 3 it
		// always gives 3, so if one product is already on sale, 2 more are picked.
		var numToDiscount = UnityEngine.Random.Range(Outline.minSales, Outline.maxSales + 1);
		numToDiscount -= currentSales;

		if(numToDiscount <= 0)
		{ return; }

		// The loop stops at the number of products not yet on sale, so the redraw loop below
		// always has a product left to pick.
		for(int i = 0; i < Mathf.Min(numToDiscount, products.Count - currentSales); ++i)
		{
			int index = UnityEngine.Random.Range(0, products.Count);

			while(products[index].OnSale())
			{
				index = UnityEngine.Random.Range(0, products.Count);
			}
			var discountableProduct = products[index];
		    ApplyDiscount(discountableProduct, Outline);
		}

		// This reseeds from the clock so that later random calls elsewhere are no longer fixed to
		// the day.
		UnityEngine.Random.seed = (int)System.DateTime.UtcNow.Ticks;
	}

	private static int CurrentSales(List<IDiscountable> products)
	{
		int salesCount = 0;
		for(int i = 0; i < products.Count; ++i)
		{
			if(products[i].OnSale())
			{
				salesCount++;
				UnityEngine.Debug.Log("Product: " + products[i].id + " on sale");
			}
		}
		return salesCount;
	}

	private static void ApplyDiscount(IDiscountable product, DailyDealOutline outline)
	{

		int target = product.GetDiscountTarget();
		
		// A roll in [0,1] walks the cumulative tier weights. A tier is skipped if its cut would
		// leave the rounded target unchanged, and the price is left undiscounted (saleAmount 0) if
		// no tier qualifies. Example with the defaults: a roll of 0.5 passes 0.4 and stops at
		// 0.65, the 15% tier. For a target of 4, 0.9 × 4 = 3.6 rounds back to 4, so the 10% tier
		// could never apply.
		float random = UnityEngine.Random.Range(0f, 1f);
        float run = 0;
        float saleAmount = 0;
        for (int i = 0; i < outline.discountPairs.Count; ++i)
        {
            var pair = outline.discountPairs[i];
            run += pair.y;
            if (run > random &&
                Mathf.RoundToInt((1 - pair.x) * target) != target)
            {
                saleAmount = pair.x;
                break;
            }        
        }

        // The sale end uses local midnight tomorrow, while the seed above follows the UTC day.
        product.ApplyDiscount(saleAmount, DateTime.Today.AddDays(1));
	}
}


/// <summary>
/// In each pair, x is the fraction taken off the price and y is that tier's probability weight; the
/// default weights sum to 1.0.
/// </summary>
public struct DailyDealOutline
{
	public int minSales;
	public int maxSales;
	public List<Vector2> discountPairs;
    public HashSet<string> stores;

	public DailyDealOutline(int minSales, int maxSales, List<Vector2> discountPairs, HashSet<string> stores)
	{
		this.minSales = minSales;
		this.maxSales = maxSales;
		this.discountPairs = discountPairs;
        this.stores = stores;
	}


	public static DailyDealOutline Default()
	{
		List<Vector2> discounts = new List<Vector2>(){
			new Vector2(0.1f, 0.4f),
			new Vector2(0.15f, 0.25f),
			new Vector2(0.25f, 0.15f),
			new Vector2(0.30f, 0.10f),
			new Vector2(0.40f, 0.08f),
			new Vector2(0.50f, 0.02f),
		};

        HashSet < string > stores = new HashSet<string>();
        // The default always aims for exactly 3 sales and uses an empty store set.
        return new DailyDealOutline(3, 3, discounts, stores);
	}
}
