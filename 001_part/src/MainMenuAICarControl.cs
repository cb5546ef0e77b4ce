/// <summary>
/// Respawns a bomb and an AI car three seconds after any script sets the static car_destroyed flag;
/// Update clears the flag before starting the delay so one event spawns once.
/// </summary>
[System.Serializable]
public class MainMenuAICarControl : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject Bomb;

	public UnityEngine.GameObject AICar1;

	[System.NonSerialized]
	public static bool car_destroyed;

	public virtual void Start()
	{
		car_destroyed = false;
	}

	public virtual void Update()
	{
		if (car_destroyed) {
			car_destroyed = false;
			StartCoroutine("CreateBomb", 3);
		}
	}

	public virtual System.Collections.IEnumerator CreateBomb(float timer)
	{
		yield return new UnityEngine.WaitForSeconds(timer);

		// The bomb is placed at a fixed world position and scaled uniformly; the car copy gets its
		// own fixed position.
		UnityEngine.GameObject Bomb = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Bomb, new UnityEngine.Vector3(-17.0157f, -2f, -4.574306f), UnityEngine.Quaternion.identity);
		Bomb.transform.localScale = new UnityEngine.Vector3(1.705113f, 1.705113f, 1.705113f);

		UnityEngine.Object.Instantiate(AICar1, new UnityEngine.Vector3(-26.26218f, -14.83546f, -11.0828f), UnityEngine.Quaternion.identity);
	}
}
