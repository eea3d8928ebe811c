/// <summary>
/// The languages that Localisation's table holds.
/// </summary>
public enum Languages
{
    English
}
