/*
 * Builds two lines, A to B along x and B to C along y, and draws them with a LineDrawer under a
 * camera whose up is (0, 0, 1). After one Start and two Updates it checks the mesh's vertices and
 * triangle indices.
 */
using UnityEngine;
using Xunit;

public class DrawerTests
{
    [Fact]
    public void DrawsEachLineAsAStripFacingTheCamera()
    {
        CanvasManager3D cm = new GameObject().AddComponent<CanvasManager3D>();
        cm.createPoint();
        cm.createPoint();
        cm.createPoint();
        cm.setPoint("B", 3, 0, 0);
        cm.setPoint("C", 3, 4, 0);
        cm.createLine("A", "B");
        cm.createLine("B", "C");

        GameObject drawer = new GameObject();
        MeshFilter filter = drawer.AddComponent<MeshFilter>();
        LineDrawer t = drawer.AddComponent<LineDrawer>();
        t.CM = cm;
        Camera.main = new GameObject().AddComponent<Camera>();
        Camera.main.transform.up = new Vector3(0, 0, 1);
        t.width = 0.5f;
        drawer.SendMessage("Start");
        drawer.SendMessage("Update");
        drawer.SendMessage("Update");

        Vector3[] v = filter.mesh.vertices;
        Assert.Equal(8, v.Length);
        // Each endpoint of A to B is moved by the width, 0.5, both ways along the camera's up,
        // giving z = 0.5 and z = -0.5.
        Assert.Equal(new[] { new Vector3(0, 0, 0.5f), new Vector3(0, 0, -0.5f), new Vector3(3, 0, 0.5f), new Vector3(3, 0, -0.5f) }, v[0..4]);
        int[] indices = filter.mesh.GetIndices(0);
        Assert.Equal(12, indices.Length);
        // Each line gives two triangles, 0-1-2 and 1-3-2, over its four vertices, so the two lines
        // make 8 vertices and 12 indices.
        Assert.Equal(new[] { 0, 1, 2, 1, 3, 2 }, indices[0..6]);
    }
}
