using System.Collections.Generic;

/// <summary>
/// The game's texts by key.
/// </summary>
public class Local
{
    private static Local instance;

    private Dictionary<Keys, string> texts = new Dictionary<Keys, string>
    {
        { Keys.avatarsaved, "Avatar saved" }
    };

    public static Local getInstance()
    {
        if (instance == null)
        {
            instance = new Local();
        }

        return instance;
    }

    public string getText(Keys key)
    {
        return texts[key];
    }
}
