/// <summary>
/// What every panel listed in PanelManagerFacade answers.
/// </summary>
public interface PanelManagerInterface
{
    string GetName();
    bool IsActive();
}
