/*
 * Holds two static helpers. CenterPivot shifts every vertex by the centre of the mesh's bounds, so
 * the mesh is centred on its object's origin; for x spanning 0 to 4, every vertex moves by -2 in
 * x. FindChildren walks the hierarchy depth first, listing each match before the matches below it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class YaRandomize
{
    public static void CenterPivot(MeshFilter meshFilter)
    {
        Mesh mesh = meshFilter.mesh;
        Vector3 center = mesh.bounds.center;
        Vector3[] vertices = mesh.vertices;
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = vertices[i] - center;
        }
        mesh.vertices = vertices;
    }

    /// <summary>
    /// Every descendant with the given name, at any depth.
    /// </summary>
    public static Transform[] FindChildren(Transform parent, string name)
    {
        var found = new List<Transform>();
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                found.Add(child);
            }
            found.AddRange(FindChildren(child, name));
        }
        return found.ToArray();
    }
}
