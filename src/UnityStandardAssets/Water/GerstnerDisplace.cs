/*
 * GerstnerDisplace keeps the keyword toggling of Displace unchanged. MeshContainer keeps copies of
 * a mesh's vertex and normal arrays so they can be edited and then written back.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    [RequireComponent(typeof (WaterBase))]
    public class GerstnerDisplace : Displace
    {
    }

    public class MeshContainer
    {
        public Mesh mesh;
        public Vector3[] vertices;
        public Vector3[] normals;

        public MeshContainer(Mesh m)
        {
            mesh = m;
            vertices = m.vertices;
            normals = m.normals;
        }

        /// <summary>
        /// Edits to the arrays reach the mesh only when this is called, because Mesh.vertices and
        /// Mesh.normals return copies.
        /// </summary>
        public void Update()
        {
            mesh.vertices = vertices;
            mesh.normals = normals;
        }
    }
}
