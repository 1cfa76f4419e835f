/*
 * Base class of every test class. xUnit creates a new instance for each test, so the constructor
 * resets the host, seeds Random with 0, and sets an 800×480 screen at 160 dpi on Linux. It also
 * restores every writable static Config field to its start value and resets the SDK classes' test
 * state. Dispose resets the host and deletes the test's own data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// A fresh world for each test: no objects, time at 0, empty PlayerPrefs, Config as at start-up.
public abstract class World : IDisposable {
	/// <summary>
	/// Each instance gets its own GUID folder under the temp path, so tests never share saved
	/// files.
	/// </summary>
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "heli-tests", Guid.NewGuid().ToString("N"));

	/// <summary>
	/// The snapshot is taken once, when World is first initialized, before any test body runs.
	/// Const and readonly fields are skipped because they cannot be set back.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> configAtStart = typeof(Config).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	protected World() {
		Host.Reset();
		Host.ThrowErrors = true;
		UnityEngine.Random.InitState(0);
		Host.SetDataPath(dataPath);
		Host.SetScreen(800, 480, 160f);
		Host.SetPlatform(RuntimePlatform.LinuxPlayer);
		foreach (KeyValuePair<FieldInfo, object> f in configAtStart) {
			f.Key.SetValue(null, f.Value);
		}
		// Menu.loadingLevel is not a Config field, so it is cleared separately.
		Menu.loadingLevel = null;
		ChartboostSDK.Chartboost.ResetForTest();
		GoogleIAB.ResetForTest();
		AppLift.AppBrain.ResetForTest();
	}

	public void Dispose() {
		Host.Reset();
		// Delete errors are ignored. A folder that was never created throws
		// DirectoryNotFoundException, which is an IOException.
		try {
			Directory.Delete(dataPath, true);
		} catch (IOException) {
		}
	}
}
