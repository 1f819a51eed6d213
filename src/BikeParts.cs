/// <summary>
/// Values match the upgrade ids of GarageScreen.OnUpgradeClick.
/// </summary>
public enum BikeParts
{
    speed = 1,
    acceleration = 2,
    handling = 3,
    brake = 4
}
