// Stand-in for CameraEffect, the thermal-vision image effect on the camera: a renderer, which can't run here. It
// keeps whether the effect is on.
using UnityEngine;

public class CameraEffect : MonoBehaviour
{
    public bool m_Enable;
}
