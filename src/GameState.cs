/// <summary>
/// The states of GameManager's finite state machine.
/// </summary>
public enum GameState
{
    Inited,
    Main_Menu,
    Instruction_Screen,
    Product_Catalogue,
    AR_Product_Catalogue,
    Ar_S1_Dishwasher,
    Dishwasher_Inspection,
    Bubble_Pop_Game,
    Ar_S2_Fridge,
    Van_Simulation,
    Ar_S3_Kitchen,
    Cooking_Simulation
}
