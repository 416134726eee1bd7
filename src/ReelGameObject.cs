using UnityEngine;

public class ReelGameObject : MonoBehaviour
{
	// the symbols in view, top row first
	public Transform[] symbolTransforms;

	// index 0, -1, -2 is row 0, 1, 2
	public Transform GetTransformAtIndex(int index)
	{
		return symbolTransforms[-index];
	}
};
