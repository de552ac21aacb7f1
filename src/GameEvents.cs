/// <summary>
/// The events that move GameManager between states.
/// </summary>
public enum GameEvents
{
    OnInit,
    OnArClick,
    OnCatalogueClick,
    OnArCatalogueClick,
    OnExit,
    OnHardExit,
    OnFirstStationScan,
    OnSecondStationScan,
    OnThirdStationScan,
    OnDishwasherClick,
    OnBubbleStartClick,
    OnVanClick,
    OnCookbookClick
}
