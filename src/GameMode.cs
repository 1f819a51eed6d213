public enum GameMode
{
    ACROBATIC,
    RACE,
    TOURNAMENT
}
