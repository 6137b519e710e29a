using UnityEngine;

/// <summary>
/// The scene's camera; its shake Animation sits on the same object.
/// </summary>
public class GameCamera : MonoBehaviour
{
    public static GameCamera mainCamera;

    private void Awake()
    {
        mainCamera = this;
    }
}
