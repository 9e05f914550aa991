/// <summary>
/// The kind of an XP circle.
/// </summary>
public enum CircleType
{
}
