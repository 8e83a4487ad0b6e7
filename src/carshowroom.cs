/// <summary>
/// The car showroom's choice: carindex is the index in Gamemanager.Cars of the car to drive.
/// </summary>
public class carshowroom
{
	public static int carindex;
}
