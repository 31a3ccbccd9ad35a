using System;
using System.IO;
using UnityEngine;

/// <summary>Starts each test from a clean engine: data from the test's output folder, saves in a fresh temp folder.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Debug.logEnabled = false;
		EngineHost.Reset();
		EngineHost.DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
		EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
	}

	public void Dispose() { EngineHost.Reset(); }
}
