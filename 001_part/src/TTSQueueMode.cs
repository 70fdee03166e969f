/// <summary>
/// Two queue modes where Flush is 0 and the default, and Add is 1.
/// </summary>
public enum TTSQueueMode
{
  Flush,
  Add,
}
