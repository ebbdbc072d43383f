/*
 * Keeps the game's persistent progress in public fields and moves it to and from disk through
 * SavingSystem. SaveData snapshots every field at once into a SavedData and writes it. Each Load
 * method re-reads and parses the whole file, copies one value or one array slot back into its
 * field, and returns it. The argument given to a loader is only a fallback for unmatched selectors
 * and is otherwise overwritten.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    #region VariablesAvailable

    /// <summary>
    /// Starts true, so the first character counts as unlocked until LoadCharacter(…, 0) replaces it
    /// with the saved value.
    /// </summary>
    public bool Adventurer = true;

    /// <summary>
    /// Per-character arrays start with four slots, indexed by WhatCharacter in the loaders; saving
    /// shares these same arrays with SavedData.
    /// </summary>
    public int[] CharacterAtk = new int[4];

    public int[] CharacterDef = new int[4];

    public int[] CharacterXp = new int[4];

    public int[] CharacterLvl = new int[4];

    public int[] CharacterAtkLevel = new int[4];

    public int[] CharacterDefLevel = new int[4];

    public int[] CharaMaxHp = new int[4];

    public float GoldOutRun;

    public float Ruby;

    /// <summary>
    /// LoadCharacter maps index 1 to GoldSeeker, 2 to Queen, 3 to Jester and 4 to Tom, which is not
    /// this declaration order.
    /// </summary>
    public bool Queen;
    public bool Jester;
    public bool GoldSeeker;
    public bool Tom;

    /// <summary>
    /// LoadBoost maps index 0 to GoldBoost, 1 to XpBoost and 2 to LuckBoost.
    /// </summary>
    public bool XpBoost;
    public bool GoldBoost;
    public bool LuckBoost;

    public bool FirstGame;

    public int DungeonUnlocked;

    public int Tom_Shards;

    public string ActiveCharacter;

    public string TimeXPBoost;
    public string TimeGoldBoost;
    public string TimeLuckBoost;

    public float PositionInMap;

    public float VolumeMusic;
    public float VolumeSFX;

    public int LifeStones;

    #endregion

    private static SaveManager instance;

    /// <summary>
    /// Finds the manager in the scene on first use and caches it. Unity's overloaded null check
    /// makes a destroyed instance trigger a new search, and the result is null when no active
    /// SaveManager exists.
    /// </summary>
    public static SaveManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SaveManager>();
            }
            return instance;
        }
    }

    #region Function
    /// <summary>
    /// Changes to the fields stay in memory only until this writes them all.
    /// </summary>
    public void SaveData()
    {
        SavingSystem.SaveData(this);
    }

    /// <summary>
    /// Only the selectors "Gold" and "Ruby" are recognised, by exact case-sensitive match; anything
    /// else returns DatatoLoad unchanged. Example: LoadData(0f, "Ruby") sets Ruby from the file and
    /// returns it.
    /// </summary>
    public float LoadData(float DatatoLoad,string WhichData)
    {
        // This and every loader below except LoadFirstGame use data without a null check, so they
        // expect a save file to exist.
        SavedData data = SavingSystem.LoadData();

        if (WhichData == "Gold")
        {
            GoldOutRun = data._SavedGoldOutRun;

            DatatoLoad = GoldOutRun;
        }

        if (WhichData == "Ruby")
        {
            Ruby = data._SavedRuby;

            DatatoLoad = Ruby;
        }

        return DatatoLoad;

    }

    /// <summary>
    /// i selects one of five ownership flags; outside 0 to 4 the passed Character comes back
    /// unchanged, though the file is still read.
    /// </summary>
    public bool LoadCharacter(bool Character,int i)
    {
        SavedData data = SavingSystem.LoadData();

        if (i == 0)
        {
            Adventurer = data.Adventurer;

            Character = Adventurer;
        }

        if (i == 1)
        {
           GoldSeeker = data.GoldSeeker;

            Character = GoldSeeker;
        }

        if (i == 2)
        {
            Queen = data.Queen;

            Character = Queen;
        }

        if (i == 3)
        {
            Jester = data.Jester;

            Character = Jester;
        }

        if (i == 4)
        {
            Tom = data.Tom;

            Character = Tom;
        }

        return Character;
    }

    /// <summary>
    /// The argument is ignored; the saved dungeon value always replaces it.
    /// </summary>
    public int LoadDungeon(int Dungeon)
    {
        SavedData data = SavingSystem.LoadData();

        DungeonUnlocked = data.Dungeon;

        Dungeon = DungeonUnlocked;

        return Dungeon;
    }

    /// <summary>
    /// Same pattern with indices 0 to 2; any other i returns Boost as passed.
    /// </summary>
    public bool LoadBoost(bool Boost, int i)
    {
        SavedData data = SavingSystem.LoadData();

        if (i == 0)
        {
            GoldBoost = data.GoldBoost;

            Boost = GoldBoost;
        }

        if (i == 1)
        {
            XpBoost = data.XpBoost;

            Boost = XpBoost;
        }

        if (i == 2)
        {
            LuckBoost = data.LuckBoost;

            Boost = LuckBoost;
        }

        return Boost;
    }

    /// <summary>
    /// Only slot WhatCharacter of the live array is refreshed, and the others keep their in-memory
    /// values. The index must be valid in both the four-slot live array and the saved array, or
    /// indexing throws. LoadDef, LoadDefLvl, LoadAtkLvl, LoadCharaLvl, LoadXp and LoadMaxHp repeat
    /// this on their own arrays.
    /// </summary>
    public int LoadAtk(int WhatCharacter, int Attack)
    {
        SavedData data = SavingSystem.LoadData();

            CharacterAtk[WhatCharacter] = data.CharacterAtk[WhatCharacter];
            Attack = CharacterAtk[WhatCharacter];

        return Attack;
    }

    public int LoadDef(int WhatCharacter, int Def)
    {
        SavedData data = SavingSystem.LoadData();

            CharacterDef[WhatCharacter] = data.CharacterDef[WhatCharacter];
            Def = CharacterDef[WhatCharacter];

        return Def;
    }

    public int LoadDefLvl(int WhatCharacter, int DefLvl)
    {
        SavedData data = SavingSystem.LoadData();

        CharacterDefLevel[WhatCharacter] = data.CharacterDefLevel[WhatCharacter];
        DefLvl = CharacterDefLevel[WhatCharacter];

        return DefLvl;
    }

    public int LoadAtkLvl(int WhatCharacter, int AtkLvl)
    {
        SavedData data = SavingSystem.LoadData();

        CharacterAtkLevel[WhatCharacter] = data.CharacterAtkLevel[WhatCharacter];
        AtkLvl = CharacterAtkLevel[WhatCharacter];

        return AtkLvl;
    }

    public int LoadCharaLvl(int WhatCharacter, int Level)
    {
        SavedData data = SavingSystem.LoadData();

        CharacterLvl[WhatCharacter] = data.CharacterLvl[WhatCharacter];
        Level = CharacterLvl[WhatCharacter];

        return Level;
    }

    public int LoadXp(int WhatCharacter, int Xp)
    {
        SavedData data = SavingSystem.LoadData();

        CharacterXp[WhatCharacter] = data.CharacterXp[WhatCharacter];
        Xp = CharacterXp[WhatCharacter];

        return Xp;
    }

    public int LoadMaxHp(int WhatCharacter, int Hp)
    {
        SavedData data = SavingSystem.LoadData();

        CharaMaxHp[WhatCharacter] = data.CharaMaxHp[WhatCharacter];

        Hp = CharaMaxHp[WhatCharacter];

        return Hp;
    }

    public string ActiveChara(string ActiveCharaName)
    {
        SavedData data = SavingSystem.LoadData();

        ActiveCharacter = data.ActiveCharacter;
        ActiveCharaName = ActiveCharacter;

        return ActiveCharaName;
    }

    /// <summary>
    /// The remaining loaders follow the same read, copy, return pattern; their parameter is
    /// overwritten before it is ever read.
    /// </summary>
    public string LoadXPBoostTime(string Useless)
    {
        SavedData data = SavingSystem.LoadData();

        TimeXPBoost = data.TimeXPBoost;
        Useless = TimeXPBoost;

        return Useless;
    }

    public string LoadGoldBoostTime(string Useless)
    {
        SavedData data = SavingSystem.LoadData();

        TimeGoldBoost = data.TimeGoldBoost;
        Useless = TimeGoldBoost;

        return Useless;
    }

    public string LoadLuckBoostTime(string Useless)
    {
        SavedData data = SavingSystem.LoadData();

        TimeLuckBoost = data.TimeLuckBoost;
        Useless = TimeLuckBoost;

        return Useless;
    }

    public float LoadPositionMap(float Useless)
    {
        SavedData data = SavingSystem.LoadData();

        PositionInMap = data.PositionInMap;

        Useless = PositionInMap;

        return Useless;
    }

    public int LoadShards(int useless)
    {
        SavedData data = SavingSystem.LoadData();

        Tom_Shards = data.Tom_Shards;

        useless = Tom_Shards;

        return useless;
    }

    /// <summary>
    /// With no save file this returns true and leaves the FirstGame field as it was; otherwise it
    /// returns the saved flag.
    /// </summary>
    public bool LoadFirstGame(bool WhichBool)
    {
        SavedData data = SavingSystem.LoadData();

        if (data == null)
        {
            WhichBool = true;
        }
        else
        {

            FirstGame = data.FirstGame;

            WhichBool = FirstGame;
        }

        return WhichBool;
    }

    public float LoadSliderMusic(float WhatF)
    {
        SavedData data = SavingSystem.LoadData();

        VolumeMusic = data.VolumeMusic;

        WhatF = VolumeMusic;

        return WhatF;
    }

    public float LoadSliderVFX(float WhatF)
    {
        SavedData data = SavingSystem.LoadData();

        VolumeSFX = data.VolumeSFX;

        WhatF = VolumeSFX;

        return WhatF;
    }

    public int LoadLifeStones(int Useless)
    {
        SavedData data = SavingSystem.LoadData();

        LifeStones = data.LifeStones;

        Useless = LifeStones;

        return Useless;
    }

    #endregion
}
