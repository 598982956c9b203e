using UnityEngine;

//Put this type into any key, it specifies that the first digit of [key] is the hero it's for (0 if not for a specific hero)
public enum Savekey
{
    /// <summary>
    /// C# accepts duplicate enum values without error, so a new key must be checked against every
    /// block below.
    /// </summary>
    None = 0,

    #region options

    CustomOptionSaved = 100, //This is obviously just if a set of options is stored, NOT if the options menu has custom settings right now

    SoundVolume = 101,
    MusicVolume = 102,
    MasterVolume = 103,

    ScreenShakeIntensity = 111,
    ParticleIntensity = 112,
    /// <summary>
    /// VibrateIntensity holds 124, the highest option value, though it is listed among 111 to 113.
    /// GameSpeed, Invincibility and AutoBlock take 121 to 123.
    /// </summary>
    VibrateIntensity = 124,
    EnableTextFx = 113,

    EnableAutoText = 114,
    AutoTextSpeed = 115,
    EnableDamagePopups = 116,

    Invincibility = 122,
    AutoBlock = 123,
    GameSpeed = 121,
    
    #endregion

    #region player status

    /// <summary>
    /// The two hero weapon keys sit 20 apart, at 200 and 220.
    /// </summary>
    HeroOneWeapon = 200,
    HeroTwoWeapon = 220,

    #endregion

    #region game progress
    GameComplete = 500, //Story is complete, credits shown!

    LastBossFought = 800,
    #endregion

    #region boss status

    //usage: Savekey. Cast to ints and add 0, 1, 2, 3, or 4. Example: Savekey.CrowsUnlocked = 1001, then Savekey.CrowsDefeated = 1002

    //internal keys
    CrowsUnlocked = 1001,
    /// <summary>
    /// Each boss block is a base in hundreds plus a fixed offset. The offsets are 1 Unlocked, 2
    /// Defeated, 3 BestTime, 4 CutscenesUnlocked, 6 LoresUnlocked, 10 CutscenesSeen, 11 LoresSeen,
    /// and 15 to 17 for HardMode. Offsets 5, 7 to 9 and 12 to 14 are unused. Example: Emily's base
    /// is 1100, so EmilyBestTime is 1100 + 3 = 1103.
    /// </summary>
    CrowsDefeated = 1002,
    CrowsBestTime = 1003,
    CrowsCutscenesUnlocked = 1004,
    CrowsLoresUnlocked = 1006,
    //keys below represent if you've read something since they were unlocked. If not, an alert will show.
    CrowsCutscenesSeen = 1010,
    CrowsLoresSeen = 1011,
    CrowsHardModeUnlocked = 1015,
    CrowsHardModeDefeated = 1016,
    CrowsHardModeBestTime = 1017,

    EmilyUnlocked = 1101,
    EmilyDefeated = 1102,
    EmilyBestTime = 1103,
    EmilyCutscenesUnlocked = 1104,
    EmilyLoresUnlocked = 1106,
    EmilyCutscenesSeen = 1110,
    EmilyLoresSeen = 1111,
    EmilyHardModeUnlocked = 1115,
    EmilyHardModeDefeated = 1116,
    EmilyHardModeBestTime = 1117,

    OreliaUnlocked = 1201,
    OreliaDefeated = 1202,
    OreliaBestTime = 1203,
    OreliaCutscenesUnlocked = 1204,
    OreliaLoresUnlocked = 1206,
    OreliaCutscenesSeen = 1210,
    OreliaLoresSeen = 1211,
    OreliaHardModeUnlocked = 1215,
    OreliaHardModeDefeated = 1216,
    OreliaHardModeBestTime = 1217,

    MansionUnlocked = 1301,
    MansionDefeated = 1302,
    MansionBestTime = 1303,
    MansionCutscenesUnlocked = 1304,
    MansionLoresUnlocked = 1306,
    MansionCutscenesSeen = 1310,
    MansionLoresSeen = 1311,
    MansionHardModeUnlocked = 1315,
    MansionHardModeDefeated = 1316,
    MansionHardModeBestTime = 1317,

    DonovanUnlocked = 1401,
    DonovanDefeated = 1402,
    DonovanBestTime = 1403,
    DonovanCutscenesUnlocked = 1404,
    DonovanLoresUnlocked = 1406,
    DonovanCutscenesSeen = 1410,
    DonovanLoresSeen = 1411,
    DonovanHardModeUnlocked = 1415,
    DonovanHardModeDefeated = 1416,
    DonovanHardModeBestTime = 1417,

    MirraUnlocked = 1501,
    MirraDefeated = 1502,
    MirraBestTime = 1503,
    MirraCutscenesUnlocked = 1504,
    MirraLoresUnlocked = 1506,
    MirraCutscenesSeen = 1510,
    MirraLoresSeen = 1511,
    MirraHardModeUnlocked = 1515,
    MirraHardModeDefeated = 1516,
    MirraHardModeBestTime = 1517,

    SummerUnlocked = 1601,
    SummerDefeated = 1602,
    SummerBestTime = 1603,
    SummerCutscenesUnlocked = 1604,
    SummerLoresUnlocked = 1606,
    SummerCutscenesSeen = 1610,
    SummerLoresSeen = 1611,
    SummerHardModeUnlocked = 1615,
    SummerHardModeDefeated = 1616,
    SummerHardModeBestTime = 1617,

    LoversUnlocked = 1701,
    LoversDefeated = 1702,
    LoversBestTime = 1703,
    LoversCutscenesUnlocked = 1704,
    LoversLoresUnlocked = 1706,
    LoversCutscenesSeen = 1710,
    LoversLoresSeen = 1711,
    LoversHardModeUnlocked = 1715,
    LoversHardModeDefeated = 1716,
    LoversHardModeBestTime = 1717,

    /// <summary>
    /// Adelaine jumps to base 2100 after Lovers at 1700, so the boss bases are not consecutive
    /// hundreds.
    /// </summary>
    AdelaineUnlocked = 2101,
    AdelaineDefeated = 2102,
    AdelaineBestTime = 2103,
    AdelaineCutscenesUnlocked = 2104,
    AdelaineLoresUnlocked = 2106,
    AdelaineCutscenesSeen = 2110,
    AdelaineLoresSeen = 2111,
    AdelaineHardModeUnlocked = 2115,
    AdelaineHardModeDefeated = 2116,
    AdelaineHardModeBestTime = 2117,


    #endregion
}
