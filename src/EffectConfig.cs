/// <summary>
/// The names of the effect prefabs (Resources/Prefabs/ParticleEffect/).
/// </summary>
public static class EffectConfig
{
    /// <summary>
    /// Each string must match its prefab's file name exactly as written, so renaming a prefab means
    /// changing the value here as well.
    /// </summary>
    public const string BuildingSmoke = "BuildingSmoke";
    public const string Spanner = "Spanner";
    public const string UnitDamage = "UnitDamage";
    public const string heavyCannon = "heavyCannon";
    public const string hitShip = "hitShip";
    public const string hitWater = "hitWater";
    public const string lightCannon = "lightCannon";
    public const string midCannon = "midCannon";
    public const string spellCannon = "spellCannon";
}
