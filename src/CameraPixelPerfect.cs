/*
 * Each frame, sizes the orthographic camera so one world unit spans floatable pixels.
 */
using UnityEngine;

public class CameraPixelPerfect : MonoBehaviour {
    public float floatable = 100f;

    void Update()
    {
        camera.orthographicSize = Screen.height * gameObject.camera.rect.height / floatable / 2f;
    }
}
