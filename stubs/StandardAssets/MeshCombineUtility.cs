// Stand-in for the Standard Assets mesh combiner used by CombineChildren: merges sub-meshes into one mesh in the given transforms.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    /// <summary>
    /// generateStrips is ignored and plain triangles are always built; the Standard Assets version
    /// emits a triangle strip when it is true and also copies tangents, which this stub leaves out.
    /// </summary>
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector2> uv = new List<Vector2>();
        List<Vector2> uv2 = new List<Vector2>();
        List<Color> colors = new List<Color>();
        List<int> triangles = new List<int>();

        foreach (MeshInstance combine in combines)
        {
            Mesh mesh = combine.mesh;
            if (mesh == null)
            {
                continue;
            }
            int offset = vertices.Count;
            int count = mesh.vertexCount;
            for (int i = 0; i < count; i++)
            {
                vertices.Add(combine.transform.MultiplyPoint(mesh.vertices[i]));
                normals.Add(i < mesh.normals.Length ? combine.transform.MultiplyVector(mesh.normals[i]).normalized : Vector3.zero);
                uv.Add(i < mesh.uv.Length ? mesh.uv[i] : Vector2.zero);
                uv2.Add(i < mesh.uv2.Length ? mesh.uv2[i] : Vector2.zero);
                colors.Add(i < mesh.colors.Length ? mesh.colors[i] : Color.white);
            }
            foreach (int index in mesh.GetTriangles(combine.subMeshIndex))
            {
                triangles.Add(index + offset);
            }
        }

        Mesh result = new Mesh();
        result.name = "Combined Mesh";
        result.vertices = vertices.ToArray();
        result.normals = normals.ToArray();
        result.uv = uv.ToArray();
        result.uv2 = uv2.ToArray();
        result.colors = colors.ToArray();
        result.triangles = triangles.ToArray();
        result.RecalculateBounds();
        return result;
    }
}
