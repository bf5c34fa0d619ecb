/// <summary>
/// An NPC's or carried object's hand; Left is its only value.
/// </summary>
public enum Hand
{
    Left,
}
