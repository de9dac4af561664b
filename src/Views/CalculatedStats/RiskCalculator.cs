using System.Collections.Generic;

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
				double news = 1;
				foreach (RiskItem item in SuccessChain)
				{
					news = news * item.SuccessChance;
				}

				return news;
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
}
