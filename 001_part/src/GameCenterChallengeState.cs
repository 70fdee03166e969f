/// <summary>
/// Four challenge states where Invalid is 0, so a default-initialized value reads as Invalid.
/// </summary>
public enum GameCenterChallengeState
{
  Invalid,
  Pending,
  Completed,
  Declined,
}
