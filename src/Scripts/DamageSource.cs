/// <summary>
/// Tells Player.Hurt where damage came from; Hurt ignores it.
/// </summary>
public enum DamageSource
{
    Generic,
    GiantSnake,
}
