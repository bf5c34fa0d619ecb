/// <summary>
/// Looks an NPC's stickman can take; SetStickman stores one.
/// </summary>
public enum StickmanVariant
{
    Angry,
    Happy,
    Scared,
}
