// Stand-in for the game's server (see GameServer.cs): a tournament against seven AI players.
using System.Collections.Generic;
using com.zenradex.proto;

namespace PoolServer
{
    public partial class GameServer
    {
        /// <summary>
        /// An eight-player knockout: the first round in rooms 0-3, the second in 4-5, the final in
        /// room 6. The player always takes the first seat; the rooms of AI players are decided by
        /// a draw.
        /// </summary>
        class Tour
        {
            static readonly int[] FIRST_ROOM = { 0, 4, 6 };

            PlayerRecord[] entrants = new PlayerRecord[8];
            List<int> seats = new List<int>();
            List<CCTourPlayerState> settled = new List<CCTourPlayerState>();
            int round;
            System.Random random;

            public Tour(PlayerRecord p, GameServer server)
            {
                random = server.m_Random;
                entrants[0] = p;
                seats.Add(0);
                for (int i = 1; i < entrants.Length; i++)
                {
                    entrants[i] = server.NewAI(p);
                    seats.Add(i);
                }
            }

            public bool IsFinal
            {
                get { return round == FIRST_ROOM.Length - 1; }
            }

            public PlayerRecord Opponent()
            {
                return entrants[seats[1]];
            }

            public void Advance(bool playerWon)
            {
                List<int> winners = new List<int>();
                for (int i = 0; i < seats.Count; i += 2)
                {
                    bool firstWins = i == 0 ? playerWon : random.Next(2) == 0;
                    settled.Add(State(i, firstWins ? Var.TOUR_PLAYER_STATE_WIN : Var.TOUR_PLAYER_STATE_LOSE));
                    settled.Add(State(i + 1, firstWins ? Var.TOUR_PLAYER_STATE_LOSE : Var.TOUR_PLAYER_STATE_WIN));
                    winners.Add(seats[firstWins ? i : i + 1]);
                }
                seats = playerWon && !IsFinal ? winners : new List<int>();
                round++;
            }

            public List<CCTourPlayerState> States()
            {
                List<CCTourPlayerState> states = new List<CCTourPlayerState>(settled);
                for (int i = 0; i < seats.Count; i++)
                    states.Add(State(i, Var.TOUR_PLAYE_STATE_PLAYING));
                return states;
            }

            CCTourPlayerState State(int seat, int inRoomState)
            {
                PlayerRecord r = entrants[seats[seat]];
                return CCTourPlayerState.CreateBuilder().SetUserId(r.id).SetUserName(r.name).SetInRoomState(inRoomState)
                    .SetRoomNum(FIRST_ROOM[round] + seat / 2).SetUserIcon(r.iconId).SetIsAi(r.isAI)
                    .SetInRoomNo(seat % 2).SetPlayId(seat % 2).Build();
            }
        }
    }
}
