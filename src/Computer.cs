/*
 * Plans a computer player's throw as three points at depths 0, 50 and 100. getLine picks the
 * target, which is pin 0 on the first throw and otherwise the active pin that getTargetIndex
 * scores highest. It then places the ball start near the centre on the target's side and
 * randomizes the two later points around the straight line to the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class Computer : MonoBehaviour {
	#region Fields
	private const float first_distance = 50f;
	private const float second_distance = 100f;
	//핀 배열
	[SerializeField]
	private Pin[] _pins = new Pin[10];
	#endregion

	#region Methods
	#region MonoBehaviour
	#endregion

	/// <summary>
	/// Returns the active pin with the highest getValue. Ties keep the lower index, and if no
	/// active pin scores above 0 the result is 0.
	/// </summary>
	public int getTargetIndex(){
		int index=0;
		float maxValue = 0;
		for (int i = 0; i < _pins.Length; ++i) {
			if (_pins [i].gameObject.activeSelf) {
				float value = _pins [i].getValue ();
				if (maxValue < value) {
					index = i;
					maxValue = value;
				}
			}
		}
		return index;
	}
	public List<Vector3> getLine(bool isFirst,float positionY){
		Vector3 targetPosition = Vector3.zero;
		Vector3 ballPosition = Vector3.zero;
		if (isFirst) {
			targetPosition = _pins [0].transform.position;
			ballPosition = getBallPosition (true, targetPosition.x);
		} else {
			int index = getTargetIndex ();
			targetPosition = _pins [index].transform.position;
			ballPosition = getBallPosition (false, targetPosition.x);
		}

		float offsetX = targetPosition.x - ballPosition.x;
		// secondPosition equals targetX and middlePosition is the midpoint. For ball 0 and target 4,
		// middlePosition is 2.
		float twoRate = second_distance / offsetX;
		float secondPosition = second_distance / twoRate + ballPosition.x;
		float middlePosition = first_distance / twoRate + ballPosition.x;
		float firstPosition;
		if (ballPosition.x < middlePosition) {
			firstPosition = Random.Range (ballPosition.x, middlePosition);
		} else {
			firstPosition = Random.Range (middlePosition, ballPosition.x);
		}

		// Example: ball 0 and target 4 give a first point in [0, 2]. If it is 1, oneRate2 is 50
		// and extendedPosition is 2, the x where the line from the ball through the first point
		// reaches depth 100. The last point then lands between 2 and 4.
		offsetX = firstPosition - ballPosition.x;
		float oneRate2 = first_distance / offsetX;
		float extendedPosition = second_distance / oneRate2 + ballPosition.x;
		float secondPosition2;
		if (extendedPosition < secondPosition) {
			secondPosition2 = Random.Range (extendedPosition,secondPosition);
		} else {
			secondPosition2 = Random.Range (secondPosition,extendedPosition);
		}

		// Points go in throw order (start, depth 50, depth 100), all at the given height.
		List<Vector3> positionList = new List<Vector3> ();
		positionList.Add (new Vector3 (ballPosition.x,positionY,0));
		positionList.Add (new Vector3 (firstPosition,positionY,first_distance));
		positionList.Add (new Vector3 (secondPosition2,positionY,second_distance));
		return positionList;
	}

	/// <summary>
	/// The first throw starts anywhere in x -2..2; later throws start on the same side of 0 as the
	/// target. y is fixed at 0.5.
	/// </summary>
	private Vector3 getBallPosition(bool isFirst,float targetX){
		float x;
		if(isFirst){
			x = Random.Range (-2f, 2f);
		}
		else{
			if (targetX < 0) {
				x = Random.Range (-2f, 0f);
			} else {
				x = Random.Range (0f, 2f);
			}
		}
			
		return new Vector3 (x,0.5f,0);
	}

	#region Animation Event
	#endregion

	#endregion
}
