using UnityEngine;

/// <summary>
/// A moving platform; charachterController holds a field of this type and calls nothing on it.
/// </summary>
public class movePlatformInAnyDirection : MonoBehaviour {
}
