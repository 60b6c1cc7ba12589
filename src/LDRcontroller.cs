/*
 * Turns LDraw text into one mesh, shown on a fresh copy of the model prefab that replaces the
 * previous copy. StartGame reads each triangle or quad line and gives every corner its own vertex,
 * with none shared. It keeps each vertex's palette colour in tint while the mesh itself stays
 * grey. ShowTint later swaps those colours in, so it needs StartGame to have run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the level's model from its LDraw text.
/// </summary>
public class LDRcontroller : MonoBehaviour
{
    public GameObject modelPrefab;
    private GameObject model;
    private List<Color> tint;

    // LDraw's standard palette, codes 0 to 15.
    private static readonly Color[] palette = new[]
    {
        0x1B2A34, 0x0055BF, 0x257A3E, 0x00838F, 0xC91A09, 0xC870A0, 0x583927, 0x9BA19D,
        0x6D6E5C, 0xB4D2E3, 0x4B9F4A, 0x55A5AF, 0xF2705E, 0xFC97AC, 0xF2CD37, 0xFFFFFF,
    }.Select(rgb => new Color((rgb >> 16) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f)).ToArray();

    public void StartGame(string ldrText)
    {
        if (model)
        {
            Destroy(model);
        }

        var vertices = new List<Vector3>();
        var triangles = new List<int>();
        tint = new List<Color>();
        foreach (string line in ldrText.Split('\n'))
        {
            // Type 3 lines are triangles and type 4 quads; other lines are skipped.
            string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0] != "3" && parts[0] != "4")
            {
                continue;
            }

            int code = int.Parse(parts[1]);
            int first = vertices.Count;
            // Numbers are read with the invariant culture, so a dot is the decimal point whatever
            // the machine's locale is.
            float[] xyz = parts.Skip(2).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
            for (int i = 0; i < xyz.Length / 3; i++)
            {
                vertices.Add(new Vector3(xyz[i * 3], xyz[i * 3 + 1], xyz[i * 3 + 2]));
                // Codes outside 0 to 15, such as 16 or 71, give grey.
                tint.Add(code >= 0 && code < palette.Length ? palette[code] : Color.gray);
            }
            // A quad whose corners are vertices 8 to 11 gives triangles 8,9,10 and 8,10,11, split
            // along the 8 to 10 diagonal.
            triangles.AddRange(new[] { first, first + 1, first + 2 });
            if (parts[0] == "4")
            {
                triangles.AddRange(new[] { first, first + 2, first + 3 });
            }
        }

        // The model starts grey; the hint shows its colours.
        var mesh = new Mesh
        {
            vertices = vertices.ToArray(),
            triangles = triangles.ToArray(),
            colors = Enumerable.Repeat(Color.gray, vertices.Count).ToArray(),
        };
        model = Instantiate(modelPrefab, transform);
        model.GetComponent<MeshFilter>().mesh = mesh;
        model.SetActive(true);
    }

    public void ShowTint()
    {
        model.GetComponent<MeshFilter>().mesh.colors = tint.ToArray();
    }
}
