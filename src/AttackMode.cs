/// <summary>
/// 攻击模式
/// </summary>
public enum AttackMode
{
    /// <summary>
    /// DefaultMode is value 0, so an unassigned AttackMode field starts in this mode.
    /// </summary>
    DefaultMode,
    ExtendMode1,
    ExtendMode2
}
