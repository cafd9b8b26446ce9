/*
 * Holds one static flag, isInMenu, shared without any instance.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour {
    public static bool isInMenu;
}
