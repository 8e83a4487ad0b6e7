using UnityEngine;

/// <summary>
/// The level's finish line. When the player's car enters it the level is complete, and in time
/// mode it can no longer fail. Each level starts with levelcompltebool false.
/// </summary>
public class collisionlvlcomplete : MonoBehaviour
{
	public static bool levelcompltebool;

	void Start()
	{
		levelcompltebool = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			levelcompltebool = true;
			Gamemanager.Instance.onlevelcomplteinvoke();
		}
	}
}
