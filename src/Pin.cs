using UnityEngine;

/// <summary>
/// 랙의 핀 하나
/// </summary>
public class Pin : MonoBehaviour {
	#region Fields
	//랙의 모든 핀
	[SerializeField]
	private Pin[] _rack;
	#endregion

	#region Methods
	/// <summary>
	/// 이 핀을 노리면 쓰러뜨릴 핀 수: 이웃(자신 포함) 중 서 있는 핀.
	/// 이웃은 가장 가까운 핀 거리의 1.5배 안에 있는 핀
	/// </summary>
	public float getValue(){
		float nearest = float.MaxValue;
		foreach (Pin pin in _rack) {
			float distance = Vector3.Distance (pin.transform.position, transform.position);
			if (pin != this && distance < nearest) {
				nearest = distance;
			}
		}
		float value = 0;
		foreach (Pin pin in _rack) {
			if (pin.gameObject.activeSelf && Vector3.Distance (pin.transform.position, transform.position) < nearest * 1.5f) {
				value += 1;
			}
		}
		return value;
	}
	#endregion
}
