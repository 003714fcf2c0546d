/*
 * Specialises the generic resource manager for ResourceTypes. A static Instance is set in Awake.
 * Balances come from GameData: its resources dictionary is loaded or overwritten first, then its
 * scrambled data is applied against that same dictionary. The manager also supplies the option
 * array and icon lookup to the base and copies the last payment into concrete collections. Clan
 * orb donations arrive through a callback registered with the online manager. They are credited
 * only after that manager confirms the message was consumed, and the game is then saved.
 */
using System.Collections.Generic;
using System;
using GameSparks.Api.Requests;
using GameSparks.Core;

[Serializable]
public enum ResourcesHooks
{
    COMPLETE_ALL_BROKEN_EQUIPMENT,
    BUY_AN_ORB_PACKAGE,
    FIGHT_AN_ARENA_MATCH,
    CHESTHOOK_FAME_CHESU,
    STARTER_KIT_PURCHASED,
    STARTER_KIT_PURCHASED_SP,
    SMALL_SPIN_RESOURCE_PURCHASE,
    SMALL_SPIN_SP_RESOURCE_PURCHASE,
    UNLOCK_ALLLOCKED_EQUIPMENT
}

public class FENLAREXResourcesManager : ResourcesManager<ResourceTypes>
{
    public FENLAREXResourcesDefinition resourcesDefinition;
    public FENLAREXResourceOptions[] resourceOptions;
    /// <summary>
    /// Null until Awake runs. If more than one instance wakes, the last one to do so replaces it.
    /// </summary>
    public static FENLAREXResourcesManager Instance { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    /// <summary>
    /// A null GameData is silently ignored. Capacities are passed as an empty dictionary, and
    /// scrambled data is applied after the base initialization has taken the resources.
    /// </summary>
    public void Initialize(GameData _gameData)
    {
        if (_gameData != null)
        {
            Initialize(_gameData.resources, new Dictionary<string, int>());
            OverwriteScrambledData(_gameData.scrambledData, _gameData.resources);
        }
    }

    public void OverwriteResources(GameData _gameData)
    {
        if (_gameData != null)
        {
            OverwriteResources(_gameData.resources);
            OverwriteScrambledData(_gameData.scrambledData, _gameData.resources);
        }
    }

    public override void Initialize(Dictionary<string, int> _resources, Dictionary<string, int> _capacities)
    {
        // Registration is skipped once Initialized reports true, so calling Initialize again does
        // not subscribe the donation callback a second time. FENLAREXOnlineManager.Instance must
        // already exist on the first call.
        if (!Initialized)
        {
			FENLAREXOnlineManager.Instance.AddRecievedOrbsCallback(OnClanOrbsReceive);
        }

        base.Initialize(_resources, _capacities);
    }

    protected override ResourcesOptions<ResourceTypes>[] GetResourceOptions()
    {
        return resourceOptions;
    }

    public FENLAREXResourcesIcons GetResourceIcon(ResourceTypes _type)
    {
        return resourcesDefinition.GetResource(_type);
    }

    /// <summary>
    /// Returns null when there is no last payment, otherwise a new copy of each entry as a
    /// FENLAREXResourcesCollection.
    /// </summary>
    public FENLAREXResourcesCollection[] GetLastPayment()
    {
        FENLAREXResourcesCollection[] lastPayment = null;
        if (LastPayment != null)
        {
            lastPayment = new FENLAREXResourcesCollection[LastPayment.Count];
            for (int i = 0; i < LastPayment.Count; i++)
            {
                ResourcesCollection<ResourceTypes> item = LastPayment[i];

                lastPayment[i] = new FENLAREXResourcesCollection(item.type, item.quantity);
            }
        }
        return lastPayment;
    }
	
	public void OnClanOrbsReceive(OrbDonation donation)
	{
        // Either way, orbs are added only inside the callback when consumption reports success, so
        // a failed consume credits nothing.
        if (!String.IsNullOrEmpty(donation.id))
        {
            FENLAREXOnlineManager.Instance.ConsumeMessage(donation.id, (success) =>
            {
                if (success)
                    OnClanOrbsConsumed(donation);
            });
        }
        else // if it's an old unconsumed clan orb donation, we handle it in the old way
        {
            FENLAREXOnlineManager.Instance.ConsumeMessage(donation.timestamp, "OrbDonation", (success) =>
            {
                if (success)
                    OnClanOrbsConsumed(donation);
            });
        }
	}

	private void OnClanOrbsConsumed(OrbDonation donation)
	{
		// Each orb colour maps to its clan resource. A colour outside these four cases adds
		// nothing, but the save below still runs. The TryAdd results are not checked.
		switch (donation.orbColor)
		{
		case OrbManager.OrbColor.BLUE:
			TryAdd(ResourceTypes.CLAN_BLUE_ORB, donation.amount);
			break;
		case OrbManager.OrbColor.PINK:
			TryAdd(ResourceTypes.CLAN_PINK_ORB, donation.amount);
			break;
		case OrbManager.OrbColor.GREEN:
			TryAdd(ResourceTypes.CLAN_GREEN_ORB, donation.amount);
			break;
		case OrbManager.OrbColor.ORANGE:
			TryAdd(ResourceTypes.CLAN_ORANGE_ORB, donation.amount);
			break;
		}
		
		SaveGameManager.Instance.SaveGame();
	}
}
