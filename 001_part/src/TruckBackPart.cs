/// <summary>
/// Finds the Player_car transform and this object's RearBody child at start, storing both in public
/// fields.
/// </summary>
[System.Serializable]
public class TruckBackPart : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform playerCar;
	public UnityEngine.Transform rearBody;

	public virtual void Start()
	{
		playerCar = UnityEngine.GameObject.Find("Player_car").transform;
		rearBody = transform.FindChild("RearBody");
	}
}
