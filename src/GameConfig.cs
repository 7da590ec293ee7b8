using System;

/// <summary>
/// 游戏配置，在Inspector里设置
/// </summary>
[Serializable]
public class GameConfig
{
}
