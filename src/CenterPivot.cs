/*
 * Passes the MeshFilter to YaRandomize.CenterPivot, then places, scales and tilts the object from
 * its earlier bounds; objects without a MeshFilter stay untouched.
 */
using UnityEngine;

public class CenterPivot : MonoBehaviour
{
    void Start()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();

        if (meshFilter == null)
        {
            return;
        }

        Bounds originalBounds = meshFilter.mesh.bounds;

        YaRandomize.CenterPivot(meshFilter);

        transform.position = new  Vector3(0, 0.5f, 11);

        Vector3 extents = originalBounds.extents * 100;

        float maxExtent = extents.magnitude;

        // The factors of 100 cancel, so scale is 0.2 / |extents|; extents magnitude 2 gives scale
        // 0.1.
        float desiredMaxExtent = 0.2f/maxExtent;

        transform.localScale = Vector3.one * 100 * desiredMaxExtent;

        transform.rotation = Quaternion.Euler(-15, -45, 200);

    }
}
