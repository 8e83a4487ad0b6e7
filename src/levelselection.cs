/// <summary>
/// The level chosen on the ModeLevels screen, counted from 1.
/// </summary>
public class levelselection
{
	public static int levelselected = 1;
}
