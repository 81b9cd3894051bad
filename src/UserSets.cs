using UnityEngine;

public class UserSets
{
    // The chosen character's id; 1 when none was chosen.
    public static int getCharacter()
    {
        return PlayerPrefs.GetInt("Character", 1);
    }
}
