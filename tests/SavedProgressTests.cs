/*
 * Checks that MainData, GemsController and GameData load their JSON files on Awake and write them
 * back when the application loses focus. It also checks that they keep their inspector values when
 * the JSON is bad, and that only the first MainData survives. The files are written before Add
 * because loading happens as each component is added.
 */
using UnityEngine;
using Xunit;

public class SavedProgressTests : GameTest
{
    [Fact]
    public void SavesLoadOnAwakeAndWriteBackOnFocusChange()
    {
        WriteData("data.bytes", "{\"totalCoins\":120,\"gems\":7,\"y\":0,\"PlayerPurchase\":[true,false]}");
        WriteData("Gemdata.bytes", "{\"gems\":[false,true,false]}");
        WriteData("player.bytes", "{\"stars\":[3,1],\"gemsToCollect\":[3,3],\"gemsCollected\":[2,0]}");

        MainData mainData = Add<MainData>("MainData");
        GemsController gems = Add<GemsController>("GemsController");
        GameData gameData = Add<GameData>("GameData");
        Assert.Equal(120, mainData.GetSave.totalCoins);
        Assert.Equal(7, mainData.GetSave.gems);
        Assert.Equal(new[] { false, true, false }, gems.gemsData.gems);
        Assert.Equal(new[] { 3, 1 }, gameData.saveData.stars);

        mainData.GetSave.gems = 9;
        gems.gemsData.gems[2] = true;
        // Losing focus writes the changed values back to their files.
        mainData.gameObject.SendMessage("OnApplicationFocus", false);
        gems.gameObject.SendMessage("OnApplicationFocus", false);
        Assert.Contains("\"gems\":9", ReadData("data.bytes"));
        // The gem file holds only the gems array, so it must match this exact text.
        Assert.Equal("{\"gems\":[false,true,true]}", ReadData("Gemdata.bytes"));
    }

    [Fact]
    public void BadJsonKeepsTheInspectorValues()
    {
        WriteData("data.bytes", "not json");
        WriteData("Gemdata.bytes", "{\"gems\":");
        MainData mainData = Add<MainData>("MainData", m => m.GetSave = new saveData { gems = 4 });
        GemsController gems = Add<GemsController>("GemsController", g => g.gemsData = new GemsData { gems = new[] { true } });

        // Unparsable JSON leaves the values set before Awake in place.
        Assert.Equal(4, mainData.GetSave.gems);
        Assert.Equal(new[] { true }, gems.gemsData.gems);
    }

    [Fact]
    public void ASecondMainDataIsDestroyedAndTheFirstStays()
    {
        MainData first = Add<MainData>("MainData");
        MainData second = Add<MainData>("MainData");
        // The duplicate compares equal to null once destroyed, while the static mainData still
        // points at the first.
        Assert.True(second == null);
        Assert.Same(first, MainData.mainData);
    }
}
