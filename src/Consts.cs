public enum ROLE
{
    BARON,
    CHILD,
    WITCH,
}


/// <summary>
/// use weapon order to select the anim clip
/// </summary>
public enum WEAPON
{
    /// <summary>
    /// CROSS is 0, the weapon index that UIGameMain treats as unlimited ammo.
    /// </summary>
    CROSS,
    DAO,//knife
    FEIBIAO,//Shushiken
    ZHADAN,//bomb
}
