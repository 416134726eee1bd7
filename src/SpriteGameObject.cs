/*
 * An empty component; Program counts the achievement slots made of it whose objects are active.
 */
using UnityEngine;

public class SpriteGameObject : MonoBehaviour {
}
