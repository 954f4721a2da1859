/*
 * Declares an empty MonoBehaviour named inAppManager that can be attached to a scene object.
 */
using UnityEngine;

public class inAppManager: MonoBehaviour
{
}
