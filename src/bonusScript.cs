using UnityEngine;

public class bonusScript : MonoBehaviour
{
	public enum BonusType { rocket, health }

	public BonusType bonusType;
	// Hit points a health bonus gives back.
	public float healthUp;
}
