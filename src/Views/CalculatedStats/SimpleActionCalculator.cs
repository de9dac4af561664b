/*
 * Counts successes and failures of one replay item type among the own team's players. A success
 * raises Success and the int PlayerStats property named in the constructor, found by reflection. A
 * failure raises Fail and, when TeamStats has a property with that name plus "Failed", that team
 * value too. TurnStarted must run first to supply the rolls, and StoreResults writes nothing.
 */
using System.Reflection;
using BB2StatsLib.Views.Replay;
using System.Linq;

namespace BB2StatsLib.Views.CalculatedStats
{
	public class SimpleActionCalculator : IStatCalculator
	{
		public ReplayItemType ItemType = ReplayItemType.Armor;

		public int Success;
		public int Fail;

		private PropertyInfo _property;
		private PropertyInfo _teamProperty;
		private PropertyInfo _teamFailProperty;
		private ReplayView _replayView;

		#region Ctor

		public SimpleActionCalculator()
		{}

		public SimpleActionCalculator(ReplayItemType aType, string propertyName)
		{
			ItemType = aType;

			_property = typeof(PlayerStats).GetProperty(propertyName);
			_teamProperty = typeof(TeamStats).GetProperty(propertyName);
			_teamFailProperty = typeof(TeamStats).GetProperty(propertyName + "Failed");
		}

		public void TurnStarted(ReplayView aReplayView)
		{
			_replayView = aReplayView;
		}

		#endregion

		public void AddFromReplayItem(ReplayItem item, int index, TeamStats ownTeam, TeamStats otherTeam)
		{
			if (item.AID != (int)ItemType)
				return;

			ReplayRollAction rar = _replayView.Rolls[item.I];

			
			PlayerStats player = ownTeam.FindUniquePlayer(item.PID);
	
			if (player == null)
				return;

			int sum = rar.Roll.Sum();
			// A sum of 1 fails, and a single die showing 6 passes. Otherwise the sum must reach
			// Req, so two dice summing 6 against Req 7 fail.
			if (sum != 1)
			{
				if ((rar.Roll.Count == 1 && sum == 6) || (sum >= rar.Req))
				{
					Success++;
					int val = (int) _property.GetValue(player, null);
					_property.SetValue(player, val + 1, null);
				}
				else
				{
					Fail++;
					if (_teamFailProperty != null)
					{
						int val = (int)_teamFailProperty.GetValue(ownTeam, null);
						_teamFailProperty.SetValue(ownTeam, val + 1, null);
					}
				}
			}
			else
			{
				Fail++;
				if (_teamFailProperty != null)
				{
					int val = (int)_teamFailProperty.GetValue(ownTeam, null);
					_teamFailProperty.SetValue(ownTeam, val + 1, null);
				}
			}
		}

		public void StoreResults(GameStats game, TeamStats stats, TeamStats otherTeam)
		{
		}
	}
}
