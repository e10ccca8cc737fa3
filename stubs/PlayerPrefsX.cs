// Stand-in for PlayerPrefsX, a PlayerPrefs helper script: GetBool reads a flag saved in PlayerPrefs
// as 1. The remove-ads flag is a purchase: nothing here sets it.
using UnityEngine;

public class PlayerPrefsX
{
	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}
}
