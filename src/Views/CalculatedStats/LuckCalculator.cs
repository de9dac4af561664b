/*
 * Measures how lucky one team's dice were. Each of the team's rolls goes into a bucket keyed by
 * action and by the chance in percent the code assigns that roll, and each bucket counts attempts
 * and successes. AddFromReplayItem reads each replay item and keeps only the action group the
 * instance was built for. It works out a chance from the requirement, skills or neighbouring
 * items, then records it through AddRoll. StoreResults divides the actual successes by the
 * expected successes over all buckets and writes that percentage to the TeamStats field for the
 * group. TurnStarted must run first, because every roll lookup goes through the stored ReplayView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BB2StatsLib.Views.Replay;

namespace BB2StatsLib.Views.CalculatedStats
{
	public class LuckCalculator : IStatCalculator
	{
		#region Ctor

		/// <summary>
		/// Selects which action cases are counted and which TeamStats field StoreResults writes;
		/// the parameterless constructor leaves it at the enum's default value.
		/// </summary>
		private LuckCalculatorType _luckType;
		/// <summary>
		/// Replaced on every TurnStarted, while _luckMap is not reset, so buckets accumulate over
		/// all turns.
		/// </summary>
		private ReplayView _replayView;


		public LuckCalculator()
		{
		}

		public LuckCalculator(LuckCalculatorType aType)
		{
			_luckType = aType;
		}

		public void TurnStarted(ReplayView aReplayView)
		{
			_replayView = aReplayView;
		}

		#endregion

		#region Static helpers
		/// <summary>
		/// A 6 passes and a 1 fails whatever the target; otherwise the roll must reach it, so roll
		/// 6 with target 7 passes and roll 1 with target 1 fails.
		/// </summary>
		public static bool IsRollSuccessful(int roll, int target)
		{
			return (roll == 6 || (roll != 1 && roll >= target));
		}

		/// <summary>
		/// Clamps armourValue - 4 to the table's nine entries: 8 reads index 4 (41.6667), 3 or less
		/// reads index 0, and 12 or more reads the last entry.
		/// </summary>
		public static double GetChanceOfArmourBreak(int armourValue)
		{
			int index = armourValue - 4;
			if (index < 0)
				index = 0;

			if (index >= _armorRollChance.Length)
				index = _armorRollChance.Length - 1;

			return _armorRollChance[index];
		}

		/// <summary>
		/// RiskCalculator clamps the requirement to 2..6, so required 3 gives 100 - 33.33 = 66.67,
		/// and required 1 gives 83.33 because a 1 still fails.
		/// </summary>
		public static double GetRollChance(int required)
		{
			return 100 - RiskCalculator.GetRollRisk(required);
		}

		/// <summary>
		/// The tables hold five entries, so a count of 0 reads index 0, and a count below -3 or
		/// above 3 falls outside them and throws.
		/// </summary>
		public static double GetBlockChance(int dices, List<string> blockerSkills, List<string> targetSkills)
		{
			// Maps dice counts -3..-1 and 1..3 onto indexes 0..4 of the block tables: 1 and -1 become
			// 2, 2 becomes 3, 3 becomes 4, -3 becomes 0.
			if (dices > 0)
				dices++;
			if (dices < 0)
				dices = 3 + dices;

			double chance = 0;
			// The target check runs after the blocker check, so a target with Block or Wrestle
			// overrides the blocker's Block.
			bool hasBlockTarget = false;
			bool targetDownOnDice = true;

			//	If we have block and enemy doesnt we prefer the 2 result
			if (blockerSkills != null)
			{
				if(blockerSkills.Contains(SkillEnum.Block.ToString()))
					hasBlockTarget = true;
			}

			//	If though enemy has block or wrestle then thats preferable
			if (targetSkills != null)
			{
				if (targetSkills.Contains(SkillEnum.Block.ToString()) || targetSkills.Contains(SkillEnum.Wrestle.ToString()))
					hasBlockTarget = false;
			}

			//	If target has dodge then he wont be down on the dice
			if (targetSkills != null)
			{
				if (targetSkills.Contains(SkillEnum.DodgeSkill.ToString()))
				{
					targetDownOnDice = false;
					//	except...
					if (blockerSkills != null)
					{
						if (blockerSkills.Contains(SkillEnum.Tackle.ToString()))
							targetDownOnDice = true;
					}
				}
			}


			//	Inacurrate - but good enough for what we're measuring
			if (!hasBlockTarget && !targetDownOnDice)
				chance = _blockChanceWithoutBlockAndDefDown[dices];
			else if (!hasBlockTarget && targetDownOnDice)
				chance = _blockChanceWithoutBlock[dices];
			else if (hasBlockTarget && !targetDownOnDice)
				chance = _blockChanceWithoutBlock[dices];
			else
				chance = _blockChanceWithBlock[dices];

			// Example: a blocker with Block against a target without skills on 2 dice reads index
			// 3 of _blockChanceWithBlock and returns 75. If the target has Dodge instead, the
			// mixed case returns 5/9 * 100 = 55.56.
			return chance;
		}

		#endregion

		/// <summary>
		/// A bucket matches on both the action name and the exact chance, and is created on first
		/// use. Chances only share a bucket when they compare equal as doubles.
		/// </summary>
		private void AddRoll(ReplayItemType itemType, double chance, bool success)
		{
			if (chance < 0)
				throw new Exception("No negative chances please");

			RollStats stats = null;
			foreach (RollStats rs in _luckMap)
			{
				if (rs.Action == itemType.ToString() && rs.Chance == chance)
				{
					stats = rs;
					break;
				}
			}

			if (stats == null)
			{
				stats = new RollStats(itemType, chance);
				_luckMap.Add(stats);
			}

			stats.Rolls += 1;
			stats.OK += success ? 1 : 0;
		}

		#region ReplayInterpretation

		/// <summary>
		/// Buckets filled by AddRoll and summed by StoreResults.
		/// </summary>
		List<RollStats> _luckMap = new List<RollStats>();
		/// <summary>
		/// Block outcome counts, changed and stored only when the type is Bashing.
		/// </summary>
		int blocksGood = 0;
		int blocksNeutral = 0;
		int blocksBad = 0;

		/// <summary>
		/// Indexed 0..4 by the dice count as mapped in GetBlockChance.
		/// </summary>
		static double[] _blockChanceWithoutBlock = 
		{
			1.0/27.0*100,	//	-3
			1.0/9.0*100,	//	-2
			1.0/3.0*100,	//	-1
			5.0/9.0*100,	//	2
			19.0/27.0*100,	//	3
		};

		static double[] _blockChanceWithBlock =
		{
			1.0/8.0*100,	//	-3
			1.0/4.0*100,	//	-2
			1.0/2.0*100,	//	-1
			3.0/4.0*100,	//	2
			7.0/8.0*100,	//	3
		};

		/// <summary>
		/// Indexed by armour value minus 4 in GetChanceOfArmourBreak.
		/// </summary>
		static double[] _armorRollChance =
		{
			91.67,
			83.333,
			72.22,
			58.3333,
			41.6667,
			27.77778,
			16.66667,
			8.333,
			3.0
		};


		static double[] _blockChanceWithoutBlockAndDefDown =
		{
			0.46,		//	-3
			2.8,		//	-2
			16.7,		//	-1
			30.6,		//	 2
			42.1,		//	 3
		};



		/// <summary>
		/// Only items whose PID is a player on ownTeam are counted. index is the item's position in
		/// _replayView.Items, which the Injury, Armor and Block cases use to inspect preceding or
		/// following items.
		/// </summary>
		public void AddFromReplayItem(ReplayItem item, int index, TeamStats ownTeam, TeamStats otherTeam)
		{
			PlayerStats ownPlayer = ownTeam.FindUniquePlayer(item.PID);

			if (ownPlayer == null)
				return;


			switch ((ReplayItemType)item.AID)
			{
				case ReplayItemType.Injury:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Bashing)
						break;

					ReplayInjuryAction action = _replayView.Injuries[item.I];

					//	We'll calc chance as target value, lowered by one with mighty blow
					int targetValue = 8;

					// Mighty Blow lowers the target only when the item two back is a block on this
					// player by an opponent with that skill, and the armour roll one item back
					// beat its requirement. If that roll cannot be read, this is logged and the
					// target stays 8.
					if (index > 1)
					{
						if (_replayView.Items[index-2].AID == (int)ReplayItemType.Block)
						{
							if (_replayView.Blocks[_replayView.Items[index-2].I].TID == ownPlayer.PlayerId)
							{
								PlayerStats player = otherTeam.FindUniquePlayer(_replayView.Items[index-2].PID);
								if (player != null)
								{
									if(player.Skills != null)
									if (player.Skills.Contains(SkillEnum.MightyBlow.ToString()))
									{
										try
										{
											ReplayRollAction armourRoll = _replayView.Rolls[_replayView.Items[index - 1].I];
											if (armourRoll.Roll.Sum() > armourRoll.Req)
											{
												targetValue--;
											}
										}
										catch
										{
											Console.WriteLine("No armor roll before injury error");
										}
									}
								}
							}
						}
					}

					// The recorded chance is 100 minus the table entry, so target 8 gives 58.3333
					// and target 7 gives 41.6667; success means the injury roll stayed below the
					// target.
					double risk = 100.0 - GetChanceOfArmourBreak( targetValue );

					AddRoll((ReplayItemType)item.AID, risk, (action.Roll.Sum() < targetValue));
					break;
				}

				case ReplayItemType.Armor:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Bashing)
						break;

					ReplayRollAction action = _replayView.Rolls[item.I];

					//	We'll calc chance as target value, lowered by one with mighty blow
					int targetValue = action.Req;
					// Only the item one back is checked, and Mighty Blow lowers the target without
					// any other condition. Example: Req 9 reads index 5 (27.77778) and records
					// 72.22.
					if (index > 0)
					{
						if (_replayView.Items[index-1].AID == (int)ReplayItemType.Block)
						{
							if (_replayView.Blocks[_replayView.Items[index-1].I].TID == ownPlayer.PlayerId)
							{
								PlayerStats player = otherTeam.FindUniquePlayer(_replayView.Items[index-1].PID);
								if (player != null)
								{
									if(player.Skills != null)
									if (player.Skills.Contains(SkillEnum.MightyBlow.ToString()))
									{
										targetValue--;
									}
								}
							}
						}
					}


					double risk = 100.0 - GetChanceOfArmourBreak( targetValue );

					AddRoll((ReplayItemType)item.AID, risk, (action.Roll.Sum() < targetValue));
					break;
				}

				case ReplayItemType.Block:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Bashing)
						break;

					ReplayBlockAction action = _replayView.Blocks[item.I];

					// oppo is null when the target is not on otherTeam, and GetBlockChance then
					// ignores target skills.
					PlayerStats oppo = otherTeam.FindUniquePlayer(action.TID);

					// Against a stronger target the defender chooses, which GetBlockChance takes as a negative dice count.
					double chance = GetBlockChance(action.Req < 0 ? -action.Roll.Count : action.Roll.Count, ownPlayer.Skills, oppo != null ? oppo.Skills : null);

					// A follow-up is an armour roll on a player other than the blocker before the
					// next Block or SetPlayerState item. The armour test runs before the player
					// test, so that roll counts even though its PID differs; any other item by
					// another player ends the scan.
					bool hadFollowup = false;
					for (int i = index + 1; i < _replayView.Items.Count; i++)
					{
						if (_replayView.Items[i].AID == (int) ReplayItemType.Block)
							break;
						if (_replayView.Items[i].AID == (int) ReplayItemType.SetPlayerState)
							break;
						if (_replayView.Items[i].AID == (int)ReplayItemType.Armor)
						{
							if (_replayView.Items[i].PID != ownPlayer.PlayerId)
							{
								hadFollowup = true;
								break;
							}
						}
						if (_replayView.Items[i].PID != item.PID)
						{
							break;
						}
					}

					// The block is scored as successful when a follow-up occurred, whatever die
					// was chosen.
					AddRoll((ReplayItemType)item.AID, chance, hadFollowup);

					bool hasBothDownSkill = false;
					bool poorBlock = false;

					if (ownPlayer.Skills != null)
					{
						foreach (string skill in ownPlayer.Skills)
						{
							if (skill == SkillEnum.Block.ToString() || skill == SkillEnum.Wrestle.ToString() || skill == SkillEnum.Juggernaut.ToString())
								hasBothDownSkill = true;
						}
					}

					// The chosen die: a Skull, or Both Down without Block, Wrestle or Juggernaut, counts
					// as a poor block.
					if (action.Dice == (int)BlockDice.BothDown && !hasBothDownSkill)
					{
						poorBlock = true;
					}
					if (action.Dice == (int)BlockDice.Skull)
						poorBlock = true;

					// Poor outranks follow-up, and a block that is neither counts as neutral.
					if (_luckType == LuckCalculatorType.Bashing)
					{
						if (poorBlock)
						{
							blocksBad++;
						}
						else if (hadFollowup)
						{
							blocksGood++;
						}
						else
						{
							blocksNeutral++;
						}
					}

					break;
				}

				// Pickup, Catch, Pass, GFI and Dodge record GetRollChance of the requirement and
				// test the dice sum with IsRollSuccessful.
				case ReplayItemType.Pickup:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Passing)
						break;

					ReplayRollAction action = _replayView.Rolls[item.I];
					double chance = GetRollChance(action.Req);
					AddRoll((ReplayItemType)item.AID, chance, IsRollSuccessful(action.Roll.Sum(), action.Req));	//	As long as its not a 1!
					break;
				}

				case ReplayItemType.Catch:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Passing)
						break;

					ReplayRollAction action = _replayView.Rolls[item.I];
					double chance = GetRollChance(action.Req);
					AddRoll((ReplayItemType)item.AID, chance, IsRollSuccessful(action.Roll.Sum(), action.Req));	//	As long as its not a 1!
					break;
				}

				case ReplayItemType.Pass:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Passing)
						break;

					ReplayRollAction action = _replayView.Rolls[item.I];
					double chance = GetRollChance(action.Req);
					AddRoll((ReplayItemType)item.AID, chance, IsRollSuccessful(action.Roll.Sum(), action.Req));	//	As long as its not a 1!
					break;
				}

				case ReplayItemType.GFI:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Movement)
						break;

					ReplayRollAction action = _replayView.Rolls[item.I];
					double chance = GetRollChance(action.Req);
					AddRoll((ReplayItemType)item.AID, chance, IsRollSuccessful(action.Roll.Sum(), action.Req));	//	As long as its not a 1!
					break;
				}

				case ReplayItemType.Dodge:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Movement)
						break;

					ReplayRollAction action = _replayView.Rolls[item.I];
					double chance = GetRollChance(action.Req);
					AddRoll((ReplayItemType)item.AID, chance, IsRollSuccessful(action.Roll.Sum(), action.Req));	//	As long as its not a 1!
					break;
				}

				case ReplayItemType.Leap:
				{
					if (_luckType != LuckCalculatorType.All && _luckType != LuckCalculatorType.Movement)
						break;

					// An index outside Rolls is logged and the item is skipped.
					if (item.I >= 0 && item.I < _replayView.Rolls.Count)
					{
						ReplayRollAction action = _replayView.Rolls[item.I];
						double chance = GetRollChance(action.Req);
						AddRoll((ReplayItemType)item.AID, chance, IsRollSuccessful(action.Roll.Sum(), action.Req));	//	As long as its not a 1!
					}
					else
					{
						Console.WriteLine("LEAP roll not found");
					}
					break;
				}

				// Counted only by the All type; any exception during the lookup is logged and the
				// item is skipped.
				case ReplayItemType.Bonehead:
				case ReplayItemType.WildAnimal:
				{
					if (_luckType != LuckCalculatorType.All)
						break;

					try
					{
						if (item.I >= 0 && item.I < _replayView.Rolls.Count)
						{
							ReplayRollAction action = _replayView.Rolls[item.I];
							double chance = GetRollChance(action.Req);
							AddRoll((ReplayItemType)item.AID, chance, IsRollSuccessful(action.Roll.Sum(), action.Req));	//	As long as its not a 1!
						}
						else
						{
							Console.WriteLine("WildAnimal ROLL NOT FOUND");
						}
					}
					catch
					{
						Console.WriteLine("ERROR: Roll not handled: " + item.AID);
					}
					break;
				}
			}
		}
		#endregion

		/// <summary>
		/// Totals are added into stats, so a second call counts the same rolls again.
		/// </summary>
		public void StoreResults(GameStats game, TeamStats stats, TeamStats otherTeam)
		{
			double totalAttempts = 0;
			double totalSuccesses = 0;

			if (_luckType == LuckCalculatorType.Bashing)
			{
				stats.BlocksFailed += blocksBad;
				stats.BlocksNeutral += blocksNeutral;
				stats.BlocksGood += blocksGood;
			}

			foreach (RollStats stat in _luckMap)
			{
				// Expected successes for the bucket: 10 rolls at 66.67 give 6.667.
				double attempts = stat.Rolls * stat.Chance / 100;
				double successes = stat.OK;
				totalAttempts += attempts;
				totalSuccesses += successes;
			
				// Only the All type copies its buckets into stats.Rolls, merging with an existing
				// entry of equal action and chance; Enum.Parse turns the stored name back into the
				// item type.
				if (_luckType == LuckCalculatorType.All)
				{
					if (stats.Rolls == null)
						stats.Rolls = new List<RollStats>();

					RollStats rs = null;
					foreach (RollStats rs2 in stats.Rolls)
					{
						if (rs2.Action == stat.Action && rs2.Chance == stat.Chance)
						{
							rs = rs2;
							break;
						}
					}

					if (rs == null)
					{
						rs = new RollStats((ReplayItemType)System.Enum.Parse(typeof(ReplayItemType), stat.Action), stat.Chance );
						stats.Rolls.Add(rs);
					}

					rs.Rolls += stat.Rolls;
					rs.OK += stat.OK;
				}
			}

			// With no expected successes the result is 100. Otherwise it is actual over expected,
			// so 8 successes against 6.667 expected gives 120, truncated by the int cast.
			double chanceOfBeingExposedToTheLuck = 100.0;
			if (totalAttempts > 0)
				chanceOfBeingExposedToTheLuck = totalSuccesses * 100.0 / totalAttempts;

			switch(_luckType)
			{
				case LuckCalculatorType.All:
					stats.Luck = (int)chanceOfBeingExposedToTheLuck;
					break;
				case LuckCalculatorType.Bashing:
					stats.BlockLuck = (int)chanceOfBeingExposedToTheLuck;
					break;
				case LuckCalculatorType.Movement:
					stats.MoveLuck = (int)chanceOfBeingExposedToTheLuck;
					break;
				case LuckCalculatorType.Passing:
					stats.PassLuck = (int)chanceOfBeingExposedToTheLuck;
					break;
			}
		}
	}
}
