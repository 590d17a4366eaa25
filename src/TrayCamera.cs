using UnityEngine;

/// <summary>
/// The camera the tray is drawn and touched with. Its cullable tells whether a sphere shows in
/// that camera.
/// </summary>
public class TrayCamera : SingleBehaviour<TrayCamera>
{
    /// <summary>
    /// Visibility test of bounding spheres against one camera's view.
    /// </summary>
    public class Cullable
    {
        Camera cam;

        public Cullable(Camera cam)
        {
            this.cam = cam;
        }

        /// <summary>
        /// True when the sphere is at least partly in view: its centre in viewport space, with the
        /// radius measured in viewport units along the camera's right and up, overlaps 0..1 and is
        /// not wholly behind the camera.
        /// </summary>
        public bool CullSphere(Vector3 center, float radius)
        {
            Vector3 c = cam.WorldToViewportPoint(center);
            float rx = Mathf.Abs(cam.WorldToViewportPoint(center + cam.transform.right * radius).x - c.x);
            float ry = Mathf.Abs(cam.WorldToViewportPoint(center + cam.transform.up * radius).y - c.y);
            return c.z > -radius && c.x > -rx && c.x < 1f + rx && c.y > -ry && c.y < 1f + ry;
        }
    }

    public Camera Cam;
    [System.NonSerialized]
    public Cullable cullable;

    void Awake()
    {
        cullable = new Cullable(Cam);
    }
}
