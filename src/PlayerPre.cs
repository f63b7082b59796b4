using UnityEngine;

/// <summary>
/// Saves a Vector3 under one PlayerPrefs key, as "x,y,z", so that PlayerPrefs.DeleteKey(key)
/// clears the spot. A key never set gives Vector3.zero.
/// </summary>
public static class PlayerPre
{
	public static void SetVector3 (string key, Vector3 v)
	{
		PlayerPrefs.SetString(key, v.x.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + ","
			+ v.y.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + ","
			+ v.z.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
	}

	public static Vector3 GetVector3 (string key)
	{
		string[] p = PlayerPrefs.GetString(key, "").Split(',');
		if (p.Length != 3) return Vector3.zero;
		return new Vector3(float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture));
	}
}
