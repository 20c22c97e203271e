/// <summary>
/// The player's saved data. OwnShips holds the owned ships as JSON text: ship id to its speed.
/// </summary>
public class UserResourceEntity
{
    public int MineralCount;
    public int TempMineralCount;
    public int PowerCount;
    public int StoneCount;
    public int CurrentLevel;
    public int MaxLevel;
    public int SelectedShip;
    public string OwnShips;
}
