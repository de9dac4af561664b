namespace BB2StatsLib.Views.CalculatedStats
{
	/// <summary>
	/// Picks which roll types a LuckCalculator counts and which team luck field it fills.
	/// </summary>
	public enum LuckCalculatorType
	{
		All,
		Bashing,
		Passing,
		Movement
	}
}
