/*
 * Serializable snapshot of SaveManager's progress for JsonUtility, where each public field becomes
 * a JSON key named after it, so renaming a field here changes its key and older files would no
 * longer fill it. The constructor copies every value across, renaming two on the way: GoldOutRun
 * becomes _SavedGoldOutRun and DungeonUnlocked becomes Dungeon.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SavedData
{
    #region VariablesAvailable
    public float _SavedGoldOutRun;
    
    public float _SavedRuby;

    public bool Adventurer;
    public bool GoldSeeker;
    public bool Queen;
    public bool Jester;
    public bool Tom;

    public bool XpBoost;
    public bool GoldBoost;
    public bool LuckBoost;

    public bool FirstGame;

    public int Dungeon;

    public int Tom_Shards;

    public string ActiveCharacter;

    public string TimeXPBoost;

    public string TimeGoldBoost;

    public string TimeLuckBoost;

    public float PositionInMap;

    public float VolumeMusic;

    public float VolumeSFX;

    public int LifeStones;

    public int[] CharacterAtk = new int[4];

    public int[] CharacterDef = new int[4];

    public int[] CharacterXp = new int[4];

    public int[] CharacterLvl = new int[4];

    public int[] CharacterAtkLevel = new int[4];

    public int[] CharacterDefLevel = new int[4];

    public int[] CharaMaxHp = new int[4];


    #endregion
    

    public SavedData(SaveManager data)
    {
        _SavedGoldOutRun = data.GoldOutRun;

        _SavedRuby = data.Ruby;

        Adventurer = data.Adventurer;

        Queen = data.Queen;

        GoldSeeker = data.GoldSeeker;

        Jester = data.Jester;

        Tom = data.Tom;

        XpBoost = data.XpBoost;

        GoldBoost = data.GoldBoost;

        LuckBoost = data.LuckBoost;

        Dungeon = data.DungeonUnlocked;


        // Arrays are assigned by reference, so this snapshot shares the manager's arrays instead
        // of copying them; their contents are read when the JSON is written right after
        // construction.
        CharacterAtk = data.CharacterAtk;
        CharacterDef = data.CharacterDef;
        CharacterXp = data.CharacterXp;
        CharacterLvl = data.CharacterLvl;
        CharacterAtkLevel = data.CharacterAtkLevel;
        CharacterDefLevel = data.CharacterDefLevel;
        CharaMaxHp = data.CharaMaxHp;

        ActiveCharacter = data.ActiveCharacter;

        FirstGame = data.FirstGame;

        VolumeMusic = data.VolumeMusic;

        VolumeSFX = data.VolumeSFX;

        TimeXPBoost = data.TimeXPBoost;

        TimeGoldBoost = data.TimeGoldBoost;

        TimeLuckBoost = data.TimeLuckBoost;

        PositionInMap = data.PositionInMap;

        Tom_Shards = data.Tom_Shards;

        LifeStones = data.LifeStones;
    }

}
