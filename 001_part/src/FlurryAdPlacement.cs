/// <summary>
/// Three ad placements numbered 0 to 2, so an unset value reads as BannerBottom.
/// </summary>
public enum FlurryAdPlacement
{
  BannerBottom,
  BannerTop,
  FullScreen,
}
