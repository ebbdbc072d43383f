/*
 * Checks that values set on one SaveManager and written by SaveData come back through the load
 * methods of a second SaveManager. The second one is created after the title scene is loaded
 * again, and each assertion pairs a load call with a value set above.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void SavedProgressComesBackAfterAFreshStart()
    {
        new Game("Title");
        var saver = new GameObject("Save").AddComponent<SaveManager>();
        saver.GoldOutRun = 1234;
        saver.Ruby = 56;
        saver.GoldSeeker = true;
        saver.ActiveCharacter = "Gold Seeker";
        saver.CharacterAtk[1] = 44;
        saver.CharacterLvl[1] = 3;
        saver.DungeonUnlocked = 2;
        saver.VolumeMusic = 0.25f;
        saver.LifeStones = 4;
        saver.LuckBoost = true;
        saver.SaveData();

        // The loader is a new component on a new GameObject in a freshly loaded scene, so these
        // values can only come from the file that SaveData wrote.
        new Game("Title");
        var loader = new GameObject("Save").AddComponent<SaveManager>();
        Assert.Equal(1234, loader.LoadData(0, "Gold"));
        Assert.Equal(56, loader.LoadData(0, "Ruby"));
        Assert.True(loader.LoadCharacter(false, 1));
        Assert.False(loader.LoadCharacter(true, 2));
        Assert.Equal("Gold Seeker", loader.ActiveChara(""));
        Assert.Equal(44, loader.LoadAtk(1, 0));
        Assert.Equal(3, loader.LoadCharaLvl(1, 0));
        Assert.Equal(2, loader.LoadDungeon(0));
        Assert.Equal(0.25f, loader.LoadSliderMusic(0));
        Assert.Equal(4, loader.LoadLifeStones(0));
        Assert.True(loader.LoadBoost(false, 2));
    }
}
