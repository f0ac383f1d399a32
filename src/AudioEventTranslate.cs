/*
 * Maps legacy audio event names to their current names and passes through any name it does not
 * know. The two arrays are paired by index and copied into a dictionary once, in the static
 * constructor, before Translate is first used. After that, Translate is a single lookup that
 * changes no state. Several entries map a name to itself, which gives the same result as an
 * unknown name.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AudioEventTranslate
{
    /// <summary>
    /// Keys for the lookup; entry i here maps to entry i of NewEventNames, e.g. "SFX/tap_button" to
    /// "UI/Button/Tap". Adding or removing a name means editing both arrays at the same position,
    /// otherwise every later pair shifts to the wrong partner.
    /// </summary>
    private static string[] OldEventNames = new string[]{
        "AMB/Quest/Canyons",
        "AMB/Quest/Coast",
        "AMB/Quest/Creek",
        "AMB/Quest/Forest",
        "AMB/Quest/Grasslands",
        "AMB/Quest/Hills",
        "AMB/Quest/Meadow",
        "AMB/Quest/Ocean",
        "AMB/Quest/Plains",
        "AMB/Quest/Swamp",
        "AMB/Quest/Valley",
        "BGM/arena_crowd",
        "BGM/guild_bossbattle",
        "BGM/home_camelot",
        "BGM/home_druid",
        "BGM/home_halloween",
        "BGM/home_winter",
        "BGM/loading",
        "BGM/quest_ambient2",
        "BGM/vs_battle",
        "BGM/vs_idle",
        "CastleSiege_castleView_BGM_combat",
        "CastleSiege_castleView_BGM_peace",
        "CastleSiege_castleView_catapultMoving",
        "CastleSiege_castleView_gateOpen",
        "CastleSiege_castleView_ladderLaid",
        "CastleSiege_castleView_upgrade_1",
        "CastleSiege_castleView_upgrade_2",
        "CastleSiege_castleView_upgrade_3",
        "CastleSiege_gateAttack_ramHammerHitting",
        "CastleSiege_lordAttack_BGM",
        "CastleSiege_map_BGM",
        "CastleSiege_marching_arriveCastle",
        "CastleSiege_swordAttack_pullingSword",
        "CastleSiege_wallAttack_catapultFiring",
        "FTE/Ambient",
        "SFX/attack_slash1",
        "SFX/battle_button",
        "SFX/boss_attack1",
        "SFX/boss_death1",
        "SFX/buy_gem",
        "SFX/buy_gem2",
        "SFX/card_active",
        "SFX/card_druid",
        "SFX/card_palce",
        "SFX/card_reindeer",
        "SFX/card_remove",
        "SFX/card_sanp",
        "SFX/card_turkey",
        "SFX/combat_buff",
        "SFX/combat_debuff",
        "SFX/combat_defeat1",
        "SFX/combat_defeat2",
        "SFX/combat_heal",
        "SFX/combat_victory",
        "SFX/evolve_ani",
        "SFX/gift_open",
        "SFX/GuildRaid/Advance",
        "SFX/GuildRaid/Ambient",
        "SFX/GuildRaid/Results",
        "SFX/GuildRaid/RollDice",
        "SFX/item_ani",
        "SFX/level_up",
        "SFX/login_receive",
        "SFX/mg_receive",
        "SFX/Minigame/EggBroken",
        "SFX/Minigame/EggCrack",
        "SFX/Minigame/Select",
        "SFX/number_sort",
        "SFX/Quest/Explore/AppearBagOfGold",
        "SFX/Quest/Explore/AppearExp",
        "SFX/Quest/Explore/AppearManaPotion",
        "SFX/Quest/Explore/AppearScroll",
        "SFX/Quest/Explore/AppearStaminaPotion",
        "SFX/Quest/Explore/AppeartSummonCharms",
        "SFX/Quest/Explore/CollectBagOfGold",
        "SFX/Quest/Explore/CollectManaPotion",
        "SFX/Quest/Explore/CollectStaminaPotion",
        "SFX/Quest/Explore/CollectSummonCharms",
        "SFX/quest_advance1",
        "SFX/quest_boss_appear",
        "SFX/quest_card",
        "SFX/quest_claim",
        "SFX/quest_exp",
        "SFX/quest_gold",
        "SFX/scroll_card",
        "SFX/scroll_lock",
        "SFX/scroll_open",
        "SFX/sell_card",
        "SFX/summon_chest",
        "SFX/summon_reveal",
        "SFX/tap_button",
        "SFX/tap_sidebar",
        "SFX/team_death",
        "SFX/UI/SelectCard/Skill",
        "SFX/UI/SelectCard/SkillSlide",
        "SFX/UI/Treasury/Collect",
        "SFX/UI/Treasury/CollectAll",
    };
    /// <summary>
    /// Must hold at least as many entries as OldEventNames, and entries past that length are never
    /// read. A shorter array makes the static constructor throw IndexOutOfRangeException, which
    /// then surfaces as TypeInitializationException on every use of the class.
    /// </summary>
    private static string[] NewEventNames = new string[]{
        "AMB/Quest/Canyons",
        "AMB/Quest/Coast",
        "AMB/Quest/Creek",
        "AMB/Quest/Forest",
        "AMB/Quest/Grasslands",
        "AMB/Quest/Hills",
        "AMB/Quest/Meadow",
        "AMB/Quest/Ocean",
        "AMB/Quest/Plains",
        "AMB/Quest/Swamp",
        "AMB/Quest/Valley",
        "AMB/ArenaCrowd",
        "MUS/Guild/BossBattle",
        "MUS/Home/Camelot",
        "MUS/Home/Druid",
        "MUS/Home/Halloween",
        "MUS/Home/Winter",
        "MUS/Loading",
        "MUS/QuestAmbient",
        "MUS/Battle/Main",
        "MUS/Battle/Idle",
        "MUS/Siege/CastleView/Combat",
        "MUS/Siege/CastleView/Peace",
        "SFX/Siege/CastleView/CatapultMove",
        "SFX/Siege/CastleView/GateOpen",
        "SFX/Siege/CastleView/LadderLaid",
        "SFX/Siege/CastleView/Upgrade/Wall",
        "SFX/Siege/CastleView/Upgrade/Gate",
        "SFX/Siege/CastleView/Upgrade/Troops",
        "SFX/Siege/Attack/Gate",
        "MUS/Siege/LordAttack",
        "MUS/Siege/Map",
        "SFX/Siege/MarchingArriveCastle",
        "SFX/Siege/Attack/Troops",
        "SFX/Siege/Attack/Wall",
        "AMB/FirstTimeExperience",
        "SFX/Attack/Slash",
        "UI/Button/Battle",
        "SFX/Boss/Attack",
        "SFX/Boss/Death",
        "UI/BuyGem1",
        "UI/BuyGem2",
        "SFX/Card/Active",
        "SFX/Card/Druid",
        "UI/Card/Place",
        "SFX/Card/Reindeer",
        "SFX/Card/Remove",
        "SFX/Card/Snap",
        "SFX/Card/Turkey",
        "SFX/Combat/Buff",
        "SFX/Combat/DeBuff",
        "SFX/Combat/Defeat/Announce",
        "SFX/Combat/Defeat/Effect",
        "SFX/Combat/Heal",
        "SFX/Combat/Victory",
        "SFX/EvolveAnim",
        "SFX/GiftOpen",
        "SFX/GuildRaid/Advance",
        "AMB/GuildRaid",
        "SFX/GuildRaid/Results",
        "SFX/GuildRaid/RollDice",
        "SFX/ItemAnim",
        "SFX/LevelUp",
        "SFX/Notify/LoginBonus",
        "SFX/Notify/Message",
        "SFX/Minigame/EggBroken",
        "SFX/Minigame/EggCrack",
        "SFX/Minigame/Select",
        "SFX/NumberSort",
        "SFX/Quest/Appear/Gold",
        "SFX/Quest/Appear/Experience",
        "SFX/Quest/Appear/Mana",
        "SFX/Quest/Appear/Scroll",
        "SFX/Quest/Appear/Stamina",
        "SFX/Quest/Appear/Charms",
        "SFX/Quest/Collect/Gold",
        "SFX/Quest/Collect/Mana",
        "SFX/Quest/Collect/Stamina",
        "SFX/Quest/Collect/Charms",
        "SFX/Quest/Advance",
        "SFX/Quest/BossAppear",
        "SFX/Quest/Card",
        "SFX/Quest/Claim",
        "SFX/Quest/Experience",
        "SFX/Quest/Gold",
        "UI/ScrollCard",
        "UI/ScrollLock",
        "UI/ScrollOpen",
        "UI/SellCard",
        "SFX/Summon/ChestOpen",
        "SFX/Summon/Reveal",
        "UI/Button/Tap",
        "UI/Sidebar/Tap",
        "SFX/TeamDeath",
        "UI/Card/SkillSelect",
        "UI/Card/SkillSlide",
        "UI/Treasury/Collect/One",
        "UI/Treasury/Collect/All",
    };

    /// <summary>
    /// Built once per process. Lookups use the default ordinal, case-sensitive string comparison,
    /// so "SFX/Tap_Button" would not match "SFX/tap_button".
    /// </summary>
    private static Dictionary<string, string> EventNameDict;

    static AudioEventTranslate()
    {
        EventNameDict = new Dictionary<string, string>();
        // Add throws ArgumentException on a repeated key, so each old name must appear only once
        // in OldEventNames; a duplicate breaks the whole class, not just that entry.
        for (int i = 0; i < OldEventNames.Length; i++)
        {
            EventNameDict.Add(OldEventNames[i], NewEventNames[i]);
        }
    }

    /// <summary>
    /// Returns the mapped name, or the argument itself when it is not a key; a null argument makes
    /// TryGetValue throw ArgumentNullException.
    /// </summary>
    public static string Translate(string oldEventName)
    {
        string newEventName;
        if (EventNameDict.TryGetValue(oldEventName, out newEventName))
        {
            return newEventName;
        }

        // Unknown names fall through unchanged, so a name already in the new form, such as
        // "UI/Button/Tap", comes back as given.
        return oldEventName;
    }
}
