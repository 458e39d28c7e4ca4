namespace Assets.Scripts.GrowUpBase
{
    /// <summary>
    /// The player's grow-up data: level, coins and experience.
    /// </summary>
    public class Player
    {
        public short level = 1;
        public int coins;
        public int currentExperience;
        public int previousExperience;
        public int maxExperience;
    }
}
