/*
 * Finds players killed in a game and links each victim to the player credited with the kill. As
 * casualty-roll items arrive, it records the latest casualty for each victim id and the opposing
 * player blamed for it, taken from the block that caused it. StoreResults then keeps only deaths,
 * adding the victim to the killer's kill list or setting the victim's KilledBy. Both phases read
 * the replay view set by TurnStarted, so it must be set before items are added and results stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BB2StatsLib.Views.Replay;

namespace BB2StatsLib.Views.CalculatedStats
{
    public class KillCalculator : IStatCalculator
    {
        ReplayView _replayView;

        /// <summary>
        /// Maps a victim player id to (credited player id, casualty); -1 marks an own-team casualty
        /// whose cause was not a block. A later roll for the same victim replaces the earlier one.
        /// </summary>
        Dictionary<int, Tuple<int, ReplayInjuryAction>> _casRollAgainst = new Dictionary<int, Tuple<int, ReplayInjuryAction>>();

        public KillCalculator()
        {
        }

        public void TurnStarted(ReplayView aReplayView)
        {
            _replayView = aReplayView;
        }

        public void AddFromReplayItem(ReplayItem item, int index, TeamStats ownTeam, TeamStats otherTeam)
        {
            if (item.AID != (int)ReplayItemType.CasualtyRoll)
            {
                return;
            }
 
            PlayerStats player = ownTeam.FindUniquePlayer(item.PID);

            if (player != null)
            { 
                ReplayInjuryAction casualty = _replayView.Casualties[item.I];
                // casualty.Cause indexes the replay's item list, giving the action that caused the
                // casualty.
                ReplayItem causeItem = _replayView.Items[casualty.Cause];
                if (causeItem.AID == (int)ReplayItemType.Block)
                {
                    // If the blocker is an opponent, that opponent is credited.
                    PlayerStats otherPlayer = otherTeam.FindUniquePlayer(causeItem.PID);
                    if (otherPlayer != null)
                    {
                        _casRollAgainst[player.PlayerId] = new Tuple<int, ReplayInjuryAction>(otherPlayer.PlayerId, casualty);
                        return;
                    }
                    
                    // If the victim was the blocker and was hurt by its own block, the block's
                    // target is credited when it is on the other team.
                    if (causeItem.PID == player.PlayerId)
                    {
                        ReplayBlockAction blockAction = _replayView.Blocks[causeItem.I];
                        otherPlayer = otherTeam.FindUniquePlayer(blockAction.TID);
                        if (otherPlayer != null)
                        {
                            _casRollAgainst[player.PlayerId] = new Tuple<int, ReplayInjuryAction>(otherPlayer.PlayerId, casualty);
                            return;
                        }
                    }
                }
                else
                {
                    // Own-team casualties from anything but a block are kept with -1 so that a
                    // KilledBy can still be set.
                    _casRollAgainst[player.PlayerId] = new Tuple<int, ReplayInjuryAction>(-1, casualty);
                    return;
                }
            }
            else
            {
                PlayerStats otherPlayer = otherTeam.FindUniquePlayer(item.PID);
                
                if (otherPlayer != null)
                {
                    ReplayInjuryAction casualty = _replayView.Casualties[item.I];
                    ReplayItem casualtyCause = _replayView.Items[casualty.Cause];

                    
                    // Mirrors the branch above for an opposing victim, except that casualties from
                    // non-block causes are not recorded.
                    player = null;
                    if (casualtyCause.AID == (int)ReplayItemType.Block)
                    {
                        player = ownTeam.FindUniquePlayer(casualtyCause.PID);
                    }
                    
                    if (casualtyCause.AID == (int)ReplayItemType.Block)
                    {
                        if (player != null)
                        {
                            _casRollAgainst[otherPlayer.PlayerId] = new Tuple<int, ReplayInjuryAction>(player.PlayerId, casualty);
                            return;
                        }

                        if (casualtyCause.PID == otherPlayer.PlayerId)
                        {
                            ReplayBlockAction blockAction = _replayView.Blocks[casualtyCause.I];
                            player = ownTeam.FindUniquePlayer(blockAction.TID);
                            if (player != null)
                            {
                                _casRollAgainst[otherPlayer.PlayerId] = new Tuple<int, ReplayInjuryAction>(player.PlayerId, casualty);
                                return;
                            }
                        }
                    }
                }
            }
        }

        public void StoreResults(GameStats game, TeamStats stats, TeamStats otherTeam)
        {
            foreach (int playerId in _casRollAgainst.Keys)
            {
                ReplayInjuryAction action = _casRollAgainst[playerId].Item2;
                // Only rolls whose first value reaches the Dead type count as kills; lower results
                // are ignored.
                if(action.Roll[0] >= (int) ReplayInjuryAction.Type.Dead)
                {


                    int otherPlayerId = _casRollAgainst[playerId].Item1;
                    ReplayItem causeItem = _replayView.Items[action.Cause];

                    // A victim on otherTeam means the killer is on this team, so the victim goes
                    // into the killer's KillList. Otherwise the victim is on this team and gets
                    // KilledBy.
                    if (otherTeam.FindUniquePlayer(playerId) != null)
                    {

                        PlayerStats player = otherTeam.FindUniquePlayer(playerId);
                        PlayerStats otherPlayer = stats.FindUniquePlayer(otherPlayerId);
                        if (otherPlayer.KillList == null)
                        {
                            otherPlayer.KillList = new List<KilledVictimView>();
                        }

                        KilledVictimView victim = new KilledVictimView(player.PlayerId, player.Name, int.Parse(otherTeam.TeamId), otherTeam.TeamName, game.GameId, (ReplayItemType)causeItem.AID, game.Date);
                        // An entry already in the list is not added again. After each attempt the
                        // list is re-sorted with the newest KillTime first.
                        if (!otherPlayer.KillList.Contains(victim))
                        {
                            otherPlayer.KillList.Add(victim);
                        }
                        otherPlayer.KillList.Sort(delegate(KilledVictimView a, KilledVictimView b) { return b.KillTime.CompareTo(a.KillTime); });
                    
                    }
                    else
                    {
                        PlayerStats player = stats.FindUniquePlayer(playerId);
                        PlayerStats otherPlayer = otherTeam.FindUniquePlayer(otherPlayerId);
                        if (otherPlayer != null)
                        {
                            player.KilledBy = new KilledVictimView(otherPlayerId, otherPlayer.Name, int.Parse(otherTeam.TeamId), otherTeam.TeamName, game.GameId, (ReplayItemType)causeItem.AID, game.Date);
                        }
                        else
                        {
                            // With no credited player on the other team (for example id -1), the
                            // name is "KilledBy_" followed by the cause action's id.
                            player.KilledBy = new KilledVictimView(otherPlayerId, "KilledBy_" + causeItem.AID, int.Parse(otherTeam.TeamId), otherTeam.TeamName, game.GameId, (ReplayItemType)causeItem.AID, game.Date);
                        }
                    }
                }
            }
        }
    }
}
