/*
 * XML save record of the player: music setting, 24 fixed mission slots, levels, purchases,
 * equipped abilities, coins and collected one-time coin ids. The constructor fills in defaults,
 * and XmlSerializer runs that constructor before reading, so elements missing from a file keep
 * their defaults. Missions are reached by a 1-based index through a switch. Equipped abilities are
 * keyed by type plus group, and EquipAbility replaces the id of an existing key instead of adding
 * a second entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRootAttribute("Statistic")]
public class PlayerStatisticData {

    #region Fields

    public bool Music;

    /// <summary>
    /// Each mission slot is its own field, serialized as its own element. Adding a slot means
    /// adding a field, a default in SetDefaultValues and a case in GetMissionStatisticByIndex.
    /// </summary>
    public MissionStatisticInfo Mission1;
    public MissionStatisticInfo Mission2;
    public MissionStatisticInfo Mission3;
    public MissionStatisticInfo Mission4;
    public MissionStatisticInfo Mission5;
    public MissionStatisticInfo Mission6;
    public MissionStatisticInfo Mission7;
    public MissionStatisticInfo Mission8;
    public MissionStatisticInfo Mission9;
    public MissionStatisticInfo Mission10;
    public MissionStatisticInfo Mission11;
    public MissionStatisticInfo Mission12;
    public MissionStatisticInfo Mission13;
    public MissionStatisticInfo Mission14;
    public MissionStatisticInfo Mission15;
    public MissionStatisticInfo Mission16;
    public MissionStatisticInfo Mission17;
    public MissionStatisticInfo Mission18;
    public MissionStatisticInfo Mission19;
    public MissionStatisticInfo Mission20;
    public MissionStatisticInfo Mission21;
    public MissionStatisticInfo Mission22;
    public MissionStatisticInfo Mission23;
    public MissionStatisticInfo Mission24;

    public int ScoreOfCurrentLevel;
    public int Level;

    /// <summary>
    /// XmlArrayItem names each string element "Purchase" inside the Purchases element.
    /// </summary>
    [XmlArrayItem("Purchase")]
    public List<string> Purchases;
    /// <summary>
    /// Entries are added and changed through EquipAbility and UnequipAbility, and read by
    /// AbilitiesFactory to pick the transform prefab.
    /// </summary>
    public List<EquippedAbility> EquippedAbilities;

    public bool NeedShowCartoon;
    public decimal CoinsAmount;
    /// <summary>
    /// Ids of one-time coins already taken; CoinPlacer checks this list before spawning a
    /// disposable coin.
    /// </summary>
    public List<string> CollectedDisposableCoins;

    /// <summary>
    /// Read, advanced and reset by PlayerExperience, which keeps CurrentLevel between 1 and the
    /// length of the threshold table.
    /// </summary>
    public int CurrentLevel;
    public int CurrentLevelValues;

    #endregion Fields


    #region Methods

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor, and this one sets every default
    /// before any field is read from the file.
    /// </summary>
    public PlayerStatisticData () {
        SetDefaultValues();
    }

    public void SetDefaultValues () {
        Mission1 = new MissionStatisticInfo();
        // Only the first mission starts opened; the other slots start closed with zero scores.
        Mission1.IsOpened = true;

        Mission2 = new MissionStatisticInfo();
        Mission3 = new MissionStatisticInfo();
        Mission4 = new MissionStatisticInfo();
        Mission5 = new MissionStatisticInfo();
        Mission6 = new MissionStatisticInfo();
        Mission7 = new MissionStatisticInfo();
        Mission8 = new MissionStatisticInfo();
        Mission9 = new MissionStatisticInfo();
        Mission10 = new MissionStatisticInfo();
        Mission11 = new MissionStatisticInfo();
        Mission12 = new MissionStatisticInfo();
        Mission13 = new MissionStatisticInfo();
        Mission14 = new MissionStatisticInfo();
        Mission15 = new MissionStatisticInfo();
        Mission16 = new MissionStatisticInfo();
        Mission17 = new MissionStatisticInfo();
        Mission18 = new MissionStatisticInfo();
        Mission19 = new MissionStatisticInfo();
        Mission20 = new MissionStatisticInfo();
        Mission21 = new MissionStatisticInfo();
        Mission22 = new MissionStatisticInfo();
        Mission23 = new MissionStatisticInfo();
        Mission24 = new MissionStatisticInfo();

        ScoreOfCurrentLevel = 0;
        Level = 1;
        // Empty lists, not null, so Find, Contains and FindIndex work on a fresh save without null
        // checks.
        Purchases = new List<string>();
        EquippedAbilities = new List<EquippedAbility>();
        NeedShowCartoon = true;
        CoinsAmount = 0;
        CollectedDisposableCoins = new List<string>();
        CurrentLevel = 1;
        CurrentLevelValues = 0;
        Music = true;
    }

    /// <summary>
    /// Only 1 to 24 map to a slot. Any other index, including 0, returns null, so callers must
    /// check the result.
    /// </summary>
    public MissionStatisticInfo GetMissionStatisticByIndex (int index) {
        switch (index)
        {
            case 1:
                return Mission1;
            case 2:
                return Mission2;
            case 3:
                return Mission3;
            case 4:
                return Mission4;
            case 5:
                return Mission5;
            case 6:
                return Mission6;
            case 7:
                return Mission7;
            case 8:
                return Mission8;
            case 9:
                return Mission9;
            case 10:
                return Mission10;
            case 11:
                return Mission11;
            case 12:
                return Mission12;
            case 13:
                return Mission13;
            case 14:
                return Mission14;
            case 15:
                return Mission15;
            case 16:
                return Mission16;
            case 17:
                return Mission17;
            case 18:
                return Mission18;
            case 19:
                return Mission19;
            case 20:
                return Mission20;
            case 21:
                return Mission21;
            case 22:
                return Mission22;
            case 23:
                return Mission23;
            case 24:
                return Mission24;
    }
    return null;
}

    public void UnequipAbility (AbilitiesTypes type, string equippedGroup) {
        // FindIndex returns -1 when no entry matches, and RemoveAt(-1) throws
        // ArgumentOutOfRangeException. An entry for the type and group must exist before
        // unequipping.
        int index = EquippedAbilities.FindIndex(p => p.Type == type && p.EquippedGroup == equippedGroup);
        EquippedAbilities.RemoveAt(index);
    }

    public void EquipAbility (AbilitiesTypes type, string equippedGroup, string id) {
        // Example: if the type and group already hold id "a", equipping "b" overwrites that id in
        // place and the list count stays the same. With no match, a new entry is appended.
        int index = EquippedAbilities.FindIndex(p => p.Type == type && p.EquippedGroup == equippedGroup);
        if (index >= 0) {
            EquippedAbilities[index].Id = id;
        }
        else {
            EquippedAbilities.Add(new EquippedAbility(type, equippedGroup, id));
        }
    }

    public EquippedAbility GetEquippedAbility(AbilitiesTypes type, string equippedGroup, string id) {
        // Returns null unless an entry matches all three values.
        return EquippedAbilities.Find(p => p.Type == type && p.EquippedGroup == equippedGroup && p.Id == id);
    }

    #endregion Methods


    #region SubClasses

    /// <summary>
    /// A type plus group pair with the id chosen for that slot.
    /// </summary>
    public class EquippedAbility {

        #region Fields

        public AbilitiesTypes Type;
        public string EquippedGroup;
        public string Id;

        #endregion Fields


        #region Constructor

        /// <summary>
        /// XmlSerializer uses this constructor when reading entries, so an entry missing fields
        /// gets JIM_BEHAVIOR and empty strings.
        /// </summary>
        public EquippedAbility () {
            Type = AbilitiesTypes.JIM_BEHAVIOR;
            EquippedGroup = string.Empty;
            Id = string.Empty;
        }

        public EquippedAbility (AbilitiesTypes type, string equippedGroup, string id) {
            Type = type;
            EquippedGroup = equippedGroup;
            Id = id;
        }

        #endregion Constructor
    }

    #endregion
}
