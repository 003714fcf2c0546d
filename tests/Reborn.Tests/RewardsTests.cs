/*
 * Exercises chest reward generation, gift registries and single reward collections as xUnit facts
 * on the GameTest base. Generate makes the consumable item manager, then a ChestRewardGenerator,
 * and always passes the wood chest path, so every chest fact reads its registry with that path.
 * Stored registries and applied rewards all land in the shared GameFSM.gameData, which the facts
 * inspect after each call. Entry and Name only shorten building loot entries and reading reward
 * type names. Tuple comparisons let one assertion check name, quantity and rarity together.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RewardsTests : GameTest
{
    const string START_TABLE = "LootTables/InitialTable/StartTable";
    const string GLADIUS = "Items/Equipables/Gladius";
    const string POTION = "Items/Consumables/Potion";

    /// <summary>
    /// Builds one loot entry with rarity NONE unless given. In these facts quantityOrRolls is
    /// either an item count (statues, forge stones, consumables) or a number of table rolls (random
    /// content).
    /// </summary>
    static ChestReward.ItemOrLootTable Entry(int _quantity, string _path, Rarity _rarity = Rarity.NONE)
    {
        return new ChestReward.ItemOrLootTable { quantityOrRolls = _quantity, itemOrPath = _path, rarity = _rarity };
    }

    /// <summary>
    /// Makes the consumable item manager before the generator runs. The first fact shows that
    /// _store true puts the returned registry into GameFSM.gameData.pendingRewards.
    /// </summary>
    static RewardsRegistry Generate(ChestReward.ChestRewardInfo _info, int _metalevel = 0, bool _store = false)
    {
        Make<FENLAREXConsumableItemManager>();
        return Make<ChestRewardGenerator>().GenerateReward(_info, _metalevel, "Chests/Wood", _store);
    }

    static string Name(RewardCollection _reward)
    {
        return _reward.rewardType.name;
    }

    [Fact]
    public void ChestRewards_GeneratesInOrderAndFillsFromTheDefaultTable()
    {
        ChestReward.ChestRewardInfo info = new ChestReward.ChestRewardInfo { hardCoinsContent = 300 };
        info.ramdomContent.Add(Entry(2, START_TABLE));
        info.guaranteeStatues.Add(Entry(2, null, Rarity.R3));
        info.guaranteeForgeStone.Add(Entry(2, "ForgeStone Reward"));
        info.guaranteeConsumables.Add(Entry(1, POTION));
        info.guaranteeResources.Add(new ChestReward.ResourceEntry { reward = "Hard Reward", quantity = 40, rarity = Rarity.R2 });

        RewardsRegistry registry = Generate(info, 0, true);

        // Expected order of the nine collections: the hard coins, two start-table rolls, the
        // statue, two forge stones, the potion, the guaranteed resource, and one more entry from
        // the default table.
        List<RewardCollection> r = registry.rewards;
        Assert.Equal(9, r.Count);
        // The 300 hard coins come out at R5 although the info gives them no rarity.
        Assert.Equal(("Hard Reward", 300, Rarity.R5), (Name(r[0]), r[0].quantity, r[0].rarity));
        // Indices 1, 2 and 8 are random picks, so only their rarity band is checked, not the item.
        foreach (int i in new[] { 1, 2, 8 })
        {
            Assert.Contains(r[i].rarity, new[] { Rarity.R1, Rarity.R2 });
        }
        // A statue entry with a null path and quantity 2 becomes one marble fighter statue
        // collection of 2 at the requested R3, while the forge stone entry of 2 becomes two
        // separate collections.
        Assert.Equal(("Fighter_Statue_Marble", 2, Rarity.R3), (Name(r[3]), r[3].quantity, r[3].rarity));
        Assert.Equal(new[] { "ForgeStone Reward", "ForgeStone Reward" }, new[] { Name(r[4]), Name(r[5]) });
        Assert.Equal("Potion", ((ConsumableReward)r[6].rewardType).itemPrefab.name);
        Assert.Equal(("Hard Reward", 40), (Name(r[7]), r[7].quantity));
        // The flag changes the count: 5 with false against all 9 collections with true.
        Assert.Equal(5, registry.GetTotalNumberOfRewards(false));
        Assert.Equal(9, registry.GetTotalNumberOfRewards(true));
        Assert.True(registry.rewardExist);
        Assert.Equal("Chests/Wood", registry.chestPath);
        // Assert.Same shows the stored registry is the very object that was returned.
        Assert.Same(registry, GameFSM.gameData.pendingRewards[0]);

        // Two generations of two R1 rolls each, fully applied, add four equipables, so each R1
        // roll from the start table gives one equipable here.
        info = new ChestReward.ChestRewardInfo();
        info.ramdomContent.Add(Entry(2, START_TABLE, Rarity.R1));
        Generate(info).rewards.ForEach(c => c.ApplyReward("test"));
        Generate(info).rewards.ForEach(c => c.ApplyReward("test"));
        Assert.Equal(4, GameFSM.gameData.equipables.Count);
    }

    [Fact]
    public void ChestRewards_EmptyHighMetalevelUnloadableAndGuaranteedRetries()
    {
        // An info with no content yields no rewards, rewardExist false and an empty
        // pendingRewards.
        RewardsRegistry empty = Generate(new ChestReward.ChestRewardInfo());
        Assert.Empty(empty.rewards);
        Assert.False(empty.rewardExist);
        Assert.Empty(GameFSM.gameData.pendingRewards);

        ChestReward.ChestRewardInfo info = new ChestReward.ChestRewardInfo();
        info.ramdomContent.Add(Entry(2, START_TABLE));
        // At metalevel 60 the start table produces nothing, yet rewardExist stays true, so the
        // flag does not simply mirror a non-empty reward list.
        RewardsRegistry high = Generate(info, 60);
        Assert.Empty(high.rewards);
        Assert.True(high.rewardExist);

        // A loot table path and a consumable path that don't load still give two collections
        // rather than making generation fail.
        info.ramdomContent[0] = Entry(1, "LootTables/Missing");
        info.guaranteeConsumables.Add(Entry(1, "Items/Consumables/Missing"));
        Assert.Equal(2, Generate(info).rewards.Count);

        // Only the R4 coins at metalevel 20 match: the roll climbs to them; as a resource they leave one item to fill.
        info = new ChestReward.ChestRewardInfo();
        info.guaranteeEquipable.Add(Entry(1, START_TABLE, Rarity.R4));
        List<RewardCollection> r = Generate(info).rewards;
        Assert.Equal(("Hard Reward", 20, Rarity.R4), (Name(r[0]), r[0].quantity, r[0].rarity));
        Assert.Equal(2, r.Count);
        // Asking for R5 instead leaves a single collection.
        info.guaranteeEquipable[0] = Entry(1, START_TABLE, Rarity.R5);
        Assert.Single(Generate(info).rewards);
    }

    [Fact]
    public void Gifts_BuildARegistryFromNamedGiftsAndResourceAmounts()
    {
        // The equipable item manager is made before the gift manager. The only gift type declared
        // is ResourceGift, with an empty resources folder.
        Make<FENLAREXEquipableItemManager>();
        GiftManager gifts = Make<GiftManager>(g => g.giftTypes = new[] { new GiftManager.GiftType { id = "ResourceGift", resourcesFolder = "" } });

        // Only two of the four gifts become rewards: the unknown type and the unknown resource
        // name are dropped. The ItemGift entry, though not declared, gives the second reward, of
        // quantity 1 at R1, although 3 was passed.
        RewardsRegistry registry = gifts.CreateGiftRegistry("Welcome!",
            new GiftManager.Gift("ResourceGift", "Hard Reward", 50),
            new GiftManager.Gift("Unknown", "Hard Reward", 1),
            new GiftManager.Gift("ResourceGift", "No Reward", 1),
            new GiftManager.Gift("ItemGift", GLADIUS, 3));
        Assert.True(registry.isAGift);
        Assert.Equal("Welcome!", registry.msg);
        Assert.Equal(2, registry.rewards.Count);
        Assert.Equal(("Hard Reward", 50), (Name(registry.rewards[0]), registry.rewards[0].quantity));
        Assert.Equal((1, Rarity.R1), (registry.rewards[1].quantity, registry.rewards[1].rarity));

        // When no gift survives, the call returns null rather than an empty registry.
        Assert.Null(gifts.CreateGiftRegistry("x", new GiftManager.Gift("Unknown", "Hard Reward", 1), new GiftManager.Gift("ItemGift", "Nothing", 1)));

        // The overload taking resource amounts keeps the hard coins and drops the gold. With only
        // gold it returns null.
        RewardsRegistry coins = gifts.CreateGiftRegistry("Coins",
            new FENLAREXResourcesCollection(ResourceTypes.HARD_COIN, 100), new FENLAREXResourcesCollection(ResourceTypes.GOLD, 5));
        Assert.Equal(100, Assert.Single(coins.rewards).quantity);
        Assert.Null(gifts.CreateGiftRegistry("Gold", new FENLAREXResourcesCollection(ResourceTypes.GOLD, 5)));
    }

    [Fact]
    public void RewardCollections_ApplyOnceMergeLoadAndName()
    {
        // With quantity 2, two calls add the gladius only twice in total, and the collection then
        // reports itself claimed.
        RewardCollection sword = new RewardCollection().LoadAndIni(typeof(EquipableReward), GLADIUS);
        sword.quantity = 2;
        sword.ApplyReward("test");
        sword.ApplyReward("test");
        Assert.Equal(new[] { GLADIUS, GLADIUS }, GameFSM.gameData.equipables);
        Assert.True(sword.IsAlreadyClaimed());

        RewardCollection statue = new RewardCollection().LoadAndIni(typeof(RewardSO), "Statues/Fighter_Statue_Marble");
        statue.quantity = 1;
        statue.rarity = Rarity.R4;
        // Merging the same reward type adds quantities and keeps the higher rarity (1 + 2 = 3, R4
        // over R2). Merging the sword's type changes nothing, not even with its R5.
        statue.MergeReward(new RewardCollection(statue.rewardType) { quantity = 2, rarity = Rarity.R2 });
        statue.MergeReward(new RewardCollection(sword.rewardType) { quantity = 5, rarity = Rarity.R5 });
        Assert.Equal((3, Rarity.R4), (statue.quantity, statue.rarity));
        Assert.Equal("[Reward] Type:Fighter_Statue_Marble Quantity:3 Rarity:R4 Claimed:False", statue.ToString());

        RewardCollection potion = new RewardCollection().LoadAndIni(typeof(ConsumableReward), POTION);
        // The potion prefab reports rarity R2.
        Assert.Equal(Rarity.R2, ((ConsumableReward)potion.rewardType).itemPrefab.GetRarity());
    }

    [Fact]
    public void RewardKinds_AddToWhatThePlayerHasAndTellWhyTheyCannot()
    {
        // Boots with the resources and fighter managers and initializes resources on the shared
        // game data. CanApplyReward returns null when the reward may be applied and a message when
        // it may not.
        Boot(false, typeof(FENLAREXResourcesManager), typeof(FighterManager)).GetComponent<FENLAREXResourcesManager>().Initialize(GameFSM.gameData);
        foreach ((string path, int quantity) in new[] { ("Hard Reward", 50), ("Statues/Fighter_Statue_Gold", 2) })
        {
            RewardCollection reward = new RewardCollection(Resources.Load<RewardSO>(path)) { quantity = quantity };
            Assert.Null(reward.CanApplyReward());
            Assert.Equal(path, reward.rewardType.GetResourcesPath());
            Assert.NotNull(reward.rewardType.GetAudioClip());
            reward.ApplyReward("test");
        }
        // Fifty coins land under the HARD_COIN key, and a statue of quantity 2 adds two fighters.
        Assert.Equal(50, GameFSM.gameData.resources["HARD_COIN"]);
        Assert.Equal(2, GameFSM.gameData.fighters.Count);

        RewardCollection potion = new RewardCollection().LoadAndIni(typeof(ConsumableReward), POTION);
        potion.quantity = 1;
        Assert.Equal(POTION, potion.rewardType.GetResourcesPath());
        potion.ApplyReward("test");
        Assert.Equal(POTION, Assert.Single(GameFSM.gameData.inventoryConsumable.items).objPath);

        // An equipable path that does not load gives the player-facing refusal text instead of
        // null.
        RewardCollection missing = new RewardCollection().LoadAndIni(typeof(EquipableReward), "Items/Equipables/Missing");
        Assert.Equal("This item is no longer available.", missing.CanApplyReward());
    }
}
