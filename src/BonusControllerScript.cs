using System;
using Assets.Main.src.app.model;
using UnityEngine;

namespace Assets.Main.src.app.screens.dailyBonus
{
    public class BonusControllerScript : MonoBehaviour
    {
        public static BonusControllerScript Instance;

        void Awake()
        {
            Instance = this;
        }

        // Seconds left until the next daily bonus; zero or less once it is due.
        public double DailyBonusTimeRemaining
        {
            get { return (GameModel.Instance._GameState.NextDailyBonusTime - DateTime.UtcNow).TotalSeconds; }
        }
    }
}
