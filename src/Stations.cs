/// <summary>
/// The AR stations, one per printed marker.
/// </summary>
public enum Stations
{
    S1,
    S2,
    S3
}
