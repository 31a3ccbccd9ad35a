/*
 * Checks the game's data tables and settings file directly, with no login. It covers map fish
 * lists, separate copies of fish records, and settings written and read back across an engine host
 * reset.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void MapFishComeFromBothMapColumnsWithRareFishApart()
	{
		GlobalData data = GlobalData.Instance();
		ArrayList normal = new ArrayList(data.GetMapFishListNormal(102));
		// Sorted because only which fish are listed is asserted, not their order.
		normal.Sort();
		Assert.Equal(new object[] { 1, 4, 5, 6 }, normal.ToArray());
		Assert.Equal(new object[] { 502 }, data.GetMapFishListRare(102).ToArray());
	}

	[Fact]
	public void EachFishCopyIsApartFromTheTable()
	{
		// Changing this copy must leave the next copy of fish 1 with its table values.
		FishData a = GlobalData.Instance().GetFishDataOriginal(1);
		a.id = 801;
		a.str = 999f;
		FishData b = GlobalData.Instance().GetFishDataOriginal(1);
		Assert.Equal(1, (int)b.id);
		Assert.NotEqual(999f, (float)b.str);
	}

	[Fact]
	public void SettingsSavedOnCloseAreLoadedOnTheNextStart()
	{
		var saved = new SettingData { soundVolume = 0.25f, musicVolume = 0.5f, vibration = 0 };
		saved.SaveData();
		string folder = EngineHost.PersistentDataPath;
		// The reset drops the host's in-memory state. Restoring the folder makes LoadData read the
		// file SaveData wrote.
		EngineHost.Reset();
		EngineHost.PersistentDataPath = folder;
		var loaded = new SettingData();
		loaded.LoadData();
		Assert.Equal(0.25f, loaded.soundVolume);
		Assert.Equal(0.5f, loaded.musicVolume);
		Assert.Equal(0, loaded.vibration);
	}
}
