/*
 * Runs the sample outside a scene and prints what each part gives back. It first builds a figure
 * of three points joined by lines of lengths 3, 4 and 5. It then hands that figure to a LineDrawer
 * and reports the size of the mesh it makes. Next it evaluates a formula in x over x = -2 to 2 and
 * a formula in x and y at four points. Last, it wraps a spatial map with one prop in a MapMeta and
 * checks that a freshly added PropCollection is the one Instance returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using easyar;
using SpatialMap_SparseSpatialMap;

// Does the engine's part that a scene would: makes the objects, wires the inspector fields and
// runs the frames.
class Program
{
    static void Main(string[] args)
    {
        // The first argument, when given, replaces the formula in x and the second replaces the
        // formula in x and y; without them the defaults are used.
        string formula2D = args.Length > 0 ? args[0] : "x^2-2*x+1";
        string formula3D = args.Length > 1 ? args[1] : "x*x-y*y+1";

        Console.WriteLine("== Figure: triangle 3-4-5 ==");
        GameObject canvas = new GameObject();
        CanvasManager3D cm = canvas.AddComponent<CanvasManager3D>();
        cm.createPoint();
        cm.createPoint();
        cm.createPoint();
        // The lines refer to the three points as A, B and C, and the third argument is the length
        // given to each line.
        cm.createLine("A", "B", 3);
        cm.createLine("B", "C", 4);
        cm.createLine("A", "C", 5);
        cm.calculateDig();

        Console.WriteLine("== Line drawer ==");
        GameObject drawer = new GameObject();
        MeshFilter filter = drawer.AddComponent<MeshFilter>();
        LineDrawer t = drawer.AddComponent<LineDrawer>();
        t.CM = cm;
        // CM and Camera.main are both assigned before Start is sent, so they are already in place
        // when the drawer's Start and Update run.
        Camera.main = new GameObject().AddComponent<Camera>();
        // Start is sent once and then Update twice, as the first frames would run.
        drawer.SendMessage("Start");
        drawer.SendMessage("Update");
        drawer.SendMessage("Update");
        Console.WriteLine("mesh: " + filter.mesh.vertices.Length + " vertices, " + filter.mesh.GetIndices(0).Length + " indices");

        Console.WriteLine("== Formula in x: " + formula2D + " ==");
        Calculator2D c2 = new Calculator2D();
        for (int x = -2; x <= 2; x++)
        {
            float y;
            // With the default formula, x = -2 gives 4 + 4 + 1 = 9 and x = 1 gives 0; a false
            // return prints refused instead of a value.
            Console.WriteLine(c2.calculate2D(formula2D, x, out y) ? "x = " + x + ": " + y : "x = " + x + ": refused");
        }

        Console.WriteLine("== Formula in x and y: " + formula3D + " ==");
        Calculator3D c3 = new Calculator3D();
        float[,] at = { { 0, 0 }, { 1, 2 }, { -1, 0.5f }, { 3, -2 } };
        for (int i = 0; i < at.GetLength(0); i++)
        {
            float z;
            string where = "(" + at[i, 0] + ", " + at[i, 1] + "): ";
            // With the default formula, (1, 2) gives 1 - 4 + 1 = -2.
            Console.WriteLine(c3.calculate3D(formula3D, at[i, 0], at[i, 1], out z) ? where + z : where + "refused");
        }

        Console.WriteLine("== Spatial map ==");
        var info = new SparseSpatialMapController.SparseSpatialMapInfo { Name = "Lobby", ID = "map-001" };
        var prop = new MapMeta.PropInfo { Name = "Cube" };
        MapMeta meta = new MapMeta(info, new List<MapMeta.PropInfo> { prop });
        PropCollection collection = new GameObject().AddComponent<PropCollection>();
        Console.WriteLine("map: " + meta.Map.Name + " (" + meta.Map.ID + "), props: " + meta.Props.Count);
        // This is a reference comparison, true only if Instance holds the very collection added on
        // the line above.
        Console.WriteLine("PropCollection.Instance is the collection: " + (PropCollection.Instance == collection));
    }
}
