/*
 * Draws each held Line as a flat strip in one mesh, rebuilt every frame from the lines' current
 * point coordinates. Until it holds a line it asks CM each frame; once it holds a non-empty list,
 * that list is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineDrawer : MonoBehaviour
{
    public CanvasManager3D CM;
    public List<Line> lines = new List<Line>();
    public float width = 1f;//线段粗细

    private Mesh mesh;//用网格来绘制

    void Start()
    {
        // Needs a MeshFilter on the same GameObject.
        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
    }

    void Update()
    {
        if(lines.Count != 0)
        {
            Vector3[] vertices = new Vector3[lines.Count * 4];//顶点，每组4个顶点
            // Each end is pushed width up and down along the main camera's up axis, so a strip is
            // 2 × width tall; width 1 gives 2 units.
            Vector3 eyeVector = Camera.main.transform.up * width;//朝相机向上偏移距离，
            int verticeIndex = 0;
            foreach (Line t in lines)
            {
                Vector3 p1 = new Vector3(t.point1.x, t.point1.y, t.point1.z);
                Vector3 p2 = new Vector3(t.point2.x, t.point2.y, t.point2.z);

                vertices[verticeIndex] = p1 + eyeVector;
                vertices[verticeIndex + 1] = p1 - eyeVector;
                vertices[verticeIndex + 2] = p2 + eyeVector;
                vertices[verticeIndex + 3] = p2 - eyeVector;

                verticeIndex += 4;
            }
            mesh.vertices = vertices;

            int[] indices = new int[lines.Count * 6];//索引，每组索引6个
            for (int a = 0; a < lines.Count; a++)
            {
                // Quad a uses vertices 4a to 4a+3 in two triangles, (4a, 4a+1, 4a+2) and (4a+1,
                // 4a+3, 4a+2); for a = 1 that is 4, 5, 6 and 5, 7, 6.
                indices[6 * a] = 4 * a;
                indices[6 * a + 1] = 4 * a + 1;
                indices[6 * a + 2] = 4 * a + 2;
                indices[6 * a + 3] = 4 * a + 1;
                indices[6 * a + 4] = 4 * a + 3;
                indices[6 * a + 5] = 4 * a + 2;
            }
            mesh.SetIndices(indices, MeshTopology.Triangles, 0);
        }
        else
        {
            lines = CM.GetLines();
        }

        
    }
}
