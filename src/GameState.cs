/// <summary>
/// 游戏状态，GameManager按同名方法分发
/// </summary>
public enum GameState
{
    /// <summary>
    /// Values are implicit and count from 0 in order, so EGameStateNull is 0, and inserting a
    /// member shifts the number of every later one.
    /// </summary>
    EGameStateNull,
    EGameStateStart,
    EGameStateLogin,
    EGameLoadingMenu,
    EGameStateMenu,
    EGameStateLevel,
    EGameStateotherMode,
    EGameStateBattle,
    AgainLevel,
    EGameStateBattleClearing,
    EGameStateExitToChooseLevel,
    EGameStateExitFight,
    EGameStateFinal,
    EGameStateCarStrengthen,
    EGameStateCarAttrbute,
    EGameTalk,
    EGameName,
    EGameShop,
    EGameMail,
    EGameDaily,
    EGameAbout,
    EGameSystemSet,
    EGameStateDiaglg,
    EGameStateDiaglg2,
    EGameStateDiaglgSecretUrl,
}
