/// <summary>
/// Kind of online message: information, gift or link.
/// </summary>
public enum OnlineMessageType
{
    TYPE_INFO,
    TYPE_GIFT,
    TYPE_URL
}
