/// <summary>
/// Four audience values with implicit numbers 0 to 3 in declared order, so NONE is the default
/// value.
/// </summary>
public enum FacebookSessionDefaultAudience
{
  NONE,
  ONLY_ME,
  FRIENDS,
  EVERYONE,
}
