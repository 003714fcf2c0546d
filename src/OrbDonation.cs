/*
 * Serializable record of one orb donation: id, timestamp, amount and color.
 */
using System;

[Serializable]
public class OrbDonation
{
    public string id;
    public long timestamp;
    public int amount;
    public OrbManager.OrbColor orbColor;
}
