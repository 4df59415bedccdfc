// A plain stand-in for the Rewired input asset, which cannot be had here: only the members that
// the game's scripts call. The host presses actions on a Player; SetVibration stands in for the
// gamepad, printing what it is told.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerManager players = new PlayerManager();
    }

    public class PlayerManager
    {
        private Dictionary<int, Player> myPlayers = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId)
        {
            if (!myPlayers.ContainsKey(playerId))
            {
                myPlayers[playerId] = new Player();
            }
            return myPlayers[playerId];
        }
    }

    public class Player
    {
        public Presses<int> buttons = new Presses<int>();
        /// <summary>
        /// The level that the pad was last told to vibrate at.
        /// </summary>
        public float motorLevel;

        public bool GetButtonDown(int actionId)
        {
            return buttons.IsDown(actionId);
        }

        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            Console.WriteLine("Pad motor " + motorIndex + " vibrates at " + motorLevel + " for " + duration + " seconds");
            this.motorLevel = motorLevel;
        }
    }
}
