using System;
using System.Collections.Generic;
using UnityEngine;
using Purchasing;

public partial class LoseOfferProduct : GroupedProduct
{
	/// <summary>
	/// Builds the bundle shown after a lost level. Offers 0 to 6 have fixed contents, and any other
	/// value falls to the default bundle of 50 moves or 150 seconds. The price comes only from
	/// Premium currency, and the sub-products carry empty price tables.
	/// </summary>
	public static LoseOfferProduct CreateProduct( int offer )
	{
		List<Product> newProducts = new List<Product>();

		LevelProfile profile = MatchMediator.CurrentProfile;

		// Offers 0 to 5 use 5 moves or 15 seconds, offer 6 uses 15 or 45, and the default uses 50
		// or 150. The same amount is also passed to the burner check.
		int moveAmount = 0;
		int timeAmount = 0;

		// The price depends on the offer and on the level profile, not on which sub-products end
		// up in the list. Offer 0 on a level with enough moves and a burner still costs its full
		// price.
		int cost = GetOfferPrice(offer, profile);

		switch( offer )
		{
			case 0:
			{
				moveAmount = 5;
				timeAmount = 15;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));
				break;
			}

			case 1:
			{
				moveAmount = 5;
				timeAmount = 15;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));

				newProducts.Add(GetBooster1Product(profile.target));
				break;
			}

			case 2:
			{
				moveAmount = 5;
				timeAmount = 15;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));

				newProducts.Add(GetBooster2Product(profile.target));
				break;
			}

			case 3:
			{
				moveAmount = 5;
				timeAmount = 15;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));

				newProducts.Add(GetBooster1Product(profile.target));
				newProducts.Add(GetBooster2Product(profile.target));
				break;
			}

			case 4:
			{
				moveAmount = 5;
				timeAmount = 15;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));

				newProducts.Add(GetBooster3Product(profile.target));
				break;
			}

			case 5:
			{
				moveAmount = 5;
				timeAmount = 15;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));

				newProducts.Add(GetBooster2Product(profile.target));
				newProducts.Add(GetBooster4Product(profile.target));
				break;
			}

			case 6:
			{
				moveAmount = 15;
				timeAmount = 45;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));

				newProducts.Add(GetBooster1Product(profile.target));
				newProducts.Add(GetBooster3Product(profile.target));
				break;
			}

			default:
			{
				moveAmount = 50;
				timeAmount = 150;

				// Add in Moves if they are needed.
				if( NeedsMovesProduct(moveAmount, profile) )
					newProducts.Add(GetMoveProduct(moveAmount));
				
				// Extend the Timer if it is out.
				if( NeedsTimeProducts(timeAmount, profile) )
					newProducts.Add(GetTimeProduct(timeAmount));

				// If they already used their Bunsen then give them a new burner.
				if( NeedsBurnerProduct(moveAmount) )
					newProducts.Add(GetBurnerProduct(moveAmount));


				newProducts.Add(GetBooster2Product(profile.target));
				newProducts.Add(GetBooster4Product(profile.target));
				newProducts.Add(GetBooster5Product(profile.target));
				break;
			}
		}

		// The offer number goes into both the id and the name, so offer 3 gives "hb.lose.offer.3"
		// and "LoseOffer3".
		string id = string.Format("hb.lose.offer.{0}", offer);
		string name = string.Format("LoseOffer{0}", offer);

		return new LoseOfferProduct(id, name, newProducts, new Dictionary<Currency, int>{
			{ Currency.Premium, cost },
		});
	}

	/// <summary>
	/// Loads a prefab from Resources named by each sub-product id, for example "hb.extend.moves.5".
	/// Ids with no matching prefab are skipped silently, so the icon list can be shorter than the
	/// product list.
	/// </summary>
	public List<GameObject> GetIconSet()
	{
		List<GameObject> list = new List<GameObject>();

		for( int i = 0; i < products.Count; i++ )
		{
			GameObject icon = Resources.Load<GameObject>(products[i].Id);
			if( icon != null )
				list.Add(icon);
		}
		return list;
	}


	/// <summary>
	/// This is true only on move-limited levels where fewer than the given amount of moves remain.
	/// With 3 moves left and an amount of 5, it adds the move product.
	/// </summary>
	private static bool NeedsMovesProduct(int amount, LevelProfile profile)
	{
		if( profile.limitation == LimitationType.Moves && SessionAssistant.main.MovesRemaining < amount )
			return true;
		return false;
	}

	/// <summary>
	/// This is true only on time-limited levels where timeLeft is below the given amount, so a
	/// level never gets both moves and time.
	/// </summary>
	private static bool NeedsTimeProducts(int amount, LevelProfile profile)
	{
		if( profile.limitation == LimitationType.Time && SessionAssistant.main.timeLeft < amount )
			return true;
		return false;
	}

	/// <summary>
	/// This is false when there is no SessionAssistant.main. The moves amount is used as the
	/// threshold against the lowest burner.
	/// </summary>
	private static bool NeedsBurnerProduct(int moveAmount)
	{
		return (SessionAssistant.main && SessionAssistant.main.ReturnLowestBurner() < moveAmount);
	}

	private static Product GetMoveProduct(int moves)
	{
		string id = string.Format("hb.extend.moves.{0}", moves);
		return new MoreMovesProduct(id, id, new Dictionary<Currency, int>(), moves);
	}

	private static Product GetBurnerProduct(int moves)
	{
		string id = string.Format("hb.extend.burner.{0}", moves);
		return new MoreBurnerMovesProduct(id, id, new Dictionary<Currency, int>(), moves);
	}

	private static Product GetTimeProduct(int seconds)
	{
		string id = string.Format("hb.extend.time.{0}", seconds);
		return new MoreTimeProduct(id, id, new Dictionary<Currency, int>(), seconds);
	}

	/// <summary>
	/// This picks LineBomb or DoubleLineBomb at random on each call, so two bundles for the same
	/// offer can differ. The target is not used.
	/// </summary>
	private static Product GetBooster1Product(FieldTarget target)
	{
		string id = "hb.powerup.line.1";
		return new AddPowerupProduct(id, id, UnityEngine.Random.value > 0.5f ? Powerup.LineBomb : Powerup.DoubleLineBomb, new Dictionary<Currency, int>(), 1);
	}

	private static Product GetBooster2Product(FieldTarget target)
	{
		string id = "hb.powerup.pot.1";
		return new AddPowerupProduct(id, id, Powerup.WildBomb, new Dictionary<Currency, int>(), 1);
	}

	/// <summary>
	/// Jelly and Block levels get StrikeBomb, and all other targets get CoconutBomb.
	/// </summary>
	private static Product GetBooster3Product(FieldTarget target)
	{
		switch( target )
		{
			case FieldTarget.Jelly:
			case FieldTarget.Block:
			{
				string id = "hb.powerup.firework.1";
				return new AddPowerupProduct(id, id, Powerup.StrikeBomb, new Dictionary<Currency, int>(), 1);
			}
			default:
			{
				string id = "hb.powerup.matchbox.1";
				return new AddPowerupProduct(id, id, Powerup.CoconutBomb, new Dictionary<Currency, int>(), 1);
			}
		}
	}

	/// <summary>
	/// Always pairs a SimpleBomb with a random line bomb under one id.
	/// </summary>
	private static Product GetBooster4Product(FieldTarget target)
	{
		string id = "hb.powerup.multi.1";
		Powerup powerup = UnityEngine.Random.value > 0.5f ? Powerup.LineBomb : Powerup.DoubleLineBomb;
		return new MultiPowerupProduct(id, id, new List<Powerup>{ Powerup.SimpleBomb, powerup }, new Dictionary<Currency, int>(), 1);
	}

	/// <summary>
	/// This shares the id "hb.powerup.firework.1" with the Jelly and Block branch of
	/// GetBooster3Product, so both load the same icon.
	/// </summary>
	private static Product GetBooster5Product(FieldTarget target)
	{
		string id = "hb.powerup.firework.1";
		return new AddPowerupProduct(id, id, Powerup.StrikeBomb, new Dictionary<Currency, int>(), 1);
	}

	/// <summary>
	/// Time levels ignore the target. Prices grow with the offer up to a cap of 30 for time levels
	/// or 38 for the others.
	/// </summary>
	private static int GetOfferPrice(int offer, LevelProfile profile)
	{
		if( profile.limitation == LimitationType.Time )
		{
			switch( offer )
			{
				case 0:
					return 9;
				case 1:
					return 15;
				case 2:
					return 23;
				case 3:
					return 25;
				case 4:
					return 28;
				default:
					return 30;
			}
		}
		else
		{
			switch( profile.target )
			{
				case FieldTarget.Jelly:
				case FieldTarget.Block:
				{
					switch( offer )
					{
						case 0:
							return 10;
						case 1:
							return 16;
						case 2:
							return 25;
						case 3:
							return 32;
						case 4:
							return 36;
						case 5:
							return 38;
						case 6:
							return 39;
						// On Jelly and Block levels, offer 6 costs 39 while offers 7 and above
						// cost 38.
						default:
							return 38;
					}
				}

				case FieldTarget.SugarDrop:
				{
					switch( offer )
					{
						case 0:
							return 10;
						case 1:
							return 16;
						case 2:
							return 25;
						case 3:
							return 32;
						case 4:
							return 35;
						default:
							return 38;
					}
				}

				default:
				{
					switch( offer )
					{
						case 0:
							return 10;
						case 1:
							return 15;
						case 2:
							return 24;
						case 3:
							return 32;
						case 4:
							return 35;
						default:
							return 38;
					}
				}
			}
		}
	}
}
