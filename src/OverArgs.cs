/// <summary>
/// Results of one match, passed on when it ends.
/// </summary>
public class OverArgs {
    /// <summary>
    /// 是否胜利
    /// </summary>
    public bool isWin;
    /// <summary>
    /// 击杀敌人的数量
    /// </summary>
    public int killedNum;
    /// <summary>
    /// 击杀获得的金币
    /// </summary>
    public int killedCoins;
    /// <summary>
    /// 爆头击杀的数量
    /// </summary>
    public int headShootNum;
    /// <summary>
    /// 爆头击杀所获得的金币数量
    /// </summary>
    public int headShootCoins;
    /// <summary>
    /// 游戏用时
    /// </summary>
    public int time;
    /// <summary>
    /// 奖励金币总额
    /// </summary>
    public int RewardCoins;
}
