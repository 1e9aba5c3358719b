/// <summary>
/// One level's distance, ammo, required score, timer and breath settings.
/// </summary>
public struct PrecisionLevel
{
    public int targetDistance;
    public int numberOfAmmo;
    public int reqScore;
    public bool useTimer;
    public int time;
    public int breathMultiplier;
}
