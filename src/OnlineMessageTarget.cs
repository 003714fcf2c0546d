/// <summary>
/// How an online message's recipients are chosen: everyone, a group, individuals or a custom query.
/// </summary>
public enum OnlineMessageTarget
{
    TARGET_BROADCAST,
    TARGET_GROUP,
    TARGET_INDIVIDUAL,
    TARGET_CUSTOM
}
