/*
 * A component with no members; ReelControlFSM keeps four arrays of it.
 */
using UnityEngine;

public class ExpandController : MonoBehaviour
{
};
