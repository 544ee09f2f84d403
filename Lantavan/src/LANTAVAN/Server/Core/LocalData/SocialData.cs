/*
 * Holds a player's star and score lists and restaurant state; the parameterless constructor starts
 * them empty, the other stores the given instances as they are.
 */
using System.Collections.Generic;
namespace LANTAVAN.Server.Core.LocalData
{
	public class SocialData
	{
		
		public List<int> Stars;
		public List<int> Scores;
		public GameState.Restaurant Restaurant;
		
		
		public SocialData()
		{
		
			Stars = new List<int>();
			Scores = new List<int>();
			Restaurant = new GameState.Restaurant();
		
		}
		
		
		public SocialData( List<int> uStars, List<int> uScores, GameState.Restaurant uRestaurant)
		{
			
			Stars = uStars;
			Scores = uScores;
			Restaurant = uRestaurant;
		}
	}
}
