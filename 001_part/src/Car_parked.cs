/// <summary>
/// A component whose per-frame Update is empty, so it adds no behaviour.
/// </summary>
[System.Serializable]
public class Car_parked : UnityEngine.MonoBehaviour
{
	public virtual void Update() {
	}
}
