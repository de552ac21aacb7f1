/// <summary>
/// The statistics a GenericFSM answers about itself.
/// </summary>
public interface GenericFSMStatisticsInterface
{
    string GetFSMName();
    string[] GetStates();
    string[] GetEvents();
    string GetState();
    string GetLastEvent();
}
