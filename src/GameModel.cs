using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    public class GameModel
    {
        public static GameModel Instance = new GameModel();

        public GameState _GameState = new GameState();
    }

    public class GameState
    {
        public List<string> ProductOwnedIdList = new List<string>();
        public int SessionCounter;
        public Level CurrentLevel = new Level();
        public bool NewUserTagForBanner;

        // When the next daily bonus can be collected, in UTC. A new game state has it due at once.
        public DateTime NextDailyBonusTime;
    }

    public class Level
    {
        public int LevelID;
    }
}
