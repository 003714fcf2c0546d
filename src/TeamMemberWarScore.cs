/*
 * Holds one member's id, name, war score and attack count, all set by the constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamMemberWarScore
{
    public string id;
    public string member;
    public float score;
    public int attackCount;
    public TeamMemberWarScore(string _id, string _member, float _score, int _attackCount)
    {
        this.id = _id;
        this.member = _member;
        this.score = _score;
        this.attackCount = _attackCount;
    }
}
