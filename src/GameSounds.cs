public enum GameSounds
{
    Obs23,
}
