/// <summary>
/// Plain data record of fourteen public int fields and two public float fields, with no behavior;
/// the Serializable attribute lets .NET and Unity serializers save and restore those fields.
/// </summary>
[System.Serializable]
public class achievements {
    public int Win;
    public int MaxCombos;
    public int SkyAttackTimes;
    public int BeatenTimes;
    public int InteractTimes;
    public int SkyInteractTimes;
    public int DefenseTimes;
    public int DefenseAttack;
    public float SkyMaxTime;
    public int SpecialTimes;
    public int SpecialAddTimes;
    public int AttackWeaponTimes;
    public int WeaponAttackCombos;
    public int SelfHealthy;
    public int FriendHealthy;
    public float GameTime;
}
