using System.Collections.Generic;

/// <summary>
/// The game-over labels, in English, the one language of Languages; each label carries its
/// separator, so the number follows at once.
/// </summary>
public static class Localisation
{
    static Dictionary<string, string> table = new Dictionary<string, string>
    {
        { "Score", "Score: " },
        { "Coins", "Coins: " },
        { "Kills", "Kills: " }
    };

    public static string GetString(string key)
    {
        return table[key];
    }
}
