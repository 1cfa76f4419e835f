using UnityEngine;
using System.IO;

/// <summary>
/// Small helpers shared by the scripts: logging, random draws, angles, renderers, outlined labels
/// and the house-ad image cache.
/// </summary>
public static class Utils
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	/// <summary>
	/// A whole number from 0 to n-1, so it can index an array of length n.
	/// </summary>
	public static int nbRandom(int n)
	{
		return Random.Range(0, n);
	}

	/// <summary>
	/// -1 or +1, each half of the time.
	/// </summary>
	public static int nbRandomSens()
	{
		return Random.Range(0, 2) == 0 ? -1 : 1;
	}

	/// <summary>
	/// The same angle within -180..180 (an euler angle of 350 gives -10).
	/// </summary>
	public static float Angle180(float angle)
	{
		angle = angle % 360f;
		if (angle > 180f)
		{
			angle -= 360f;
		}
		else if (angle < -180f)
		{
			angle += 360f;
		}
		return angle;
	}

	/// <summary>
	/// True when value lies within range of center, either side: the fire lock is a cone of
	/// +-range degrees around the heading (angleXZ is signed, and the AI turns toward 0 from both
	/// sides). The difference is taken as an angle, so 350 and -10 are the same.
	/// </summary>
	public static bool IsInRange(float value, float center, float range)
	{
		return Mathf.Abs(Angle180(value - center)) <= range;
	}

	/// <summary>
	/// The target euler angles `to`; with shortAngle each one is shifted by 360 so that a linear
	/// blend from `from` takes the shorter way round (from 350 to 10 becomes 350 to 370).
	/// </summary>
	public static Vector3 normalizeAngle(Vector3 from, Vector3 to, bool shortAngle)
	{
		if (!shortAngle)
		{
			return to;
		}
		return new Vector3(nearAngle(from.x, to.x), nearAngle(from.y, to.y), nearAngle(from.z, to.z));
	}

	static float nearAngle(float from, float to)
	{
		return from + Angle180(to - from);
	}

	/// <summary>
	/// Shows or hides every Renderer of the object and of its children; a missing object is ignored.
	/// </summary>
	public static void rendererEnable(GameObject go, bool enable)
	{
		if (go == null)
		{
			return;
		}
		foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
		{
			r.enabled = enable;
		}
	}

	/// <summary>
	/// Draws text with the skin style `style`: first in outlineColor shifted by thickness pixels in
	/// the 8 directions (4 when retina, which the callers set on slow devices), then in textColor at
	/// r. The style's own text colour is put back afterwards.
	/// </summary>
	public static void drawOutline(string style, string text, Rect r, Color textColor, Color outlineColor, int thickness, bool retina)
	{
		GUIStyle guiStyle = GUI.skin.GetStyle(style);
		Color saved = guiStyle.normal.textColor;

		guiStyle.normal.textColor = outlineColor;
		for (int dx = -1; dx <= 1; dx++)
		{
			for (int dy = -1; dy <= 1; dy++)
			{
				if (dx == 0 && dy == 0)
				{
					continue;
				}
				if (retina && dx != 0 && dy != 0)
				{
					continue;
				}
				GUI.Label(new Rect(r.x + dx * thickness, r.y + dy * thickness, r.width, r.height), text, guiStyle);
			}
		}

		guiStyle.normal.textColor = textColor;
		GUI.Label(r, text, guiStyle);
		guiStyle.normal.textColor = saved;
	}

	/// <summary>
	/// Whether the house-ad image of that version, saved by the menu after its download, is on disk.
	/// </summary>
	public static bool CheckFileOnDisk(int version)
	{
		return File.Exists(Application.persistentDataPath + "/hoverdroid_" + version + ".png");
	}
}
