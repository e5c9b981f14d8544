/// <summary>
/// Enumerates four spawn kinds: fire, radio tower, crate and survivor.
/// </summary>
public enum SpawnType
{
    Fire,
    RadioTower,
    Crate,
    Survivor
}
