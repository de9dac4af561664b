using System.Collections.Generic;
using System.Linq;
using BB2StatsLib.Views.Replay;

namespace BB2StatsLib.Views.CalculatedStats
{
	public class RiskItem
	{
		public double	SuccessChance;
		public bool		IsSuccess = true;
		public bool		IsRerollUsed;
	}

	public class RiskPath
	{
		/// <summary>
		/// Product of every chance in the chain, whether the roll succeeded or failed; an empty
		/// chain gives 1.
		/// </summary>
		public double SuccessChance
		{
			get
			{
				double product = 1;
				foreach (RiskItem item in SuccessChain)
				{
					product = product * item.SuccessChance;
				}

				return product;
			}
		}

		/// <summary>
		/// Appends the other path's items to this one; it shares them rather than copying.
		/// </summary>
		public void AddPath( RiskPath path )
		{
			foreach (RiskItem item in path.SuccessChain)
				SuccessChain.Add(item);
		}

		public void AddSuccessRoll(double successChance, bool isRerollUsed)
		{
			RiskItem item = new RiskItem();
			item.IsSuccess = true;
			item.SuccessChance = successChance;
			item.IsRerollUsed = isRerollUsed;
			SuccessChain.Add(item);
		}

		public void AddFailureRoll(double successChance, bool isRerollUsed )
		{
			RiskItem item = new RiskItem();
			item.IsSuccess = false;
			item.SuccessChance = successChance;
			item.IsRerollUsed = isRerollUsed;
			SuccessChain.Add(item);
		}

		public List<RiskItem> SuccessChain = new List<RiskItem>();
	}

	/// <summary>
	/// Fills TeamStats.Risk: a RiskPath per turn of the team's own d6 rolls, and Risk is the average over the turns
	/// with rolls of the chance in percent that the path failed somewhere.
	/// </summary>
	public class RiskCalculator : IStatCalculator
	{
		private ReplayView _replayView;
		private List<RiskPath> _paths = new List<RiskPath>();

		/// <summary>
		/// Chance in percent that a d6 roll needing required or more fails; a 1 always fails and a 6 always passes.
		/// </summary>
		public static double GetRollRisk(int required)
		{
			int needed = System.Math.Min(System.Math.Max(required, 2), 6);
			return (needed - 1) * 100.0 / 6.0;
		}

		public void TurnStarted(ReplayView aReplayView)
		{
			_replayView = aReplayView;
			_paths.Add(new RiskPath());
		}

		public void AddFromReplayItem(ReplayItem item, int index, TeamStats ownTeam, TeamStats otherTeam)
		{
			if (item.AID == (int)ReplayItemType.Move || item.AID == (int)ReplayItemType.EndTurn || item.AID == (int)ReplayItemType.Block
				|| item.AID == (int)ReplayItemType.Injury || item.AID == (int)ReplayItemType.CasualtyRoll)
				return;

			ReplayRollAction roll = _replayView.Rolls[item.I];
			if (roll.Roll.Count != 1 || ownTeam.FindUniquePlayer(item.PID) == null)
				return;

			double chance = LuckCalculator.GetRollChance(roll.Req) / 100.0;
			if (LuckCalculator.IsRollSuccessful(roll.Roll[0], roll.Req))
				_paths.Last().AddSuccessRoll(chance, false);
			else
				_paths.Last().AddFailureRoll(chance, false);
		}

		public void StoreResults(GameStats game, TeamStats stats, TeamStats otherTeam)
		{
			var turns = _paths.Where(p => p.SuccessChain.Count > 0).ToList();
			if (turns.Count > 0)
				stats.Risk = (int)turns.Average(p => 100.0 * (1.0 - p.SuccessChance));
		}
	}
}
