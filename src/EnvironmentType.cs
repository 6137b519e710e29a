/// <summary>
/// Lighting mode set on EnvironmentSetting before a Game scene loads; night turns the sun off.
/// </summary>
public enum EnvironmentType
{
    day,
    night
}
