//游戏模式
public enum GameMode
{
    ENDLESS_MODE,   //无尽模式
    CHALLENGE_MODE  //挑战模式
}
