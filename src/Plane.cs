/*
 * Copies a list of points and derives a unit normal from cross products of edges drawn from the
 * first point.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plane {
    List<Point> points;
    public Vector3 normal;

    public Plane(List<Point> ps) {
        this.points = new List<Point>();
        foreach (Point p in ps) {
            points.Add(p);
        }
        updateNormal();
    }

    public void updateNormal() {
        List<Vector3> vs = new List<Vector3>();
        for (int i = 1; i < points.Count; i++) {
            Vector3 v = new Vector3(points[i].x - points[0].x, points[i].y - points[0].y, points[i].z - points[0].z);
            vs.Add(v);
        }
        List<Vector3> normals = new List<Vector3>();
        for (int j = 0; j < vs.Count; j++) {
            for (int k = j + 1; k < vs.Count; k++) {
                // Every pair of edges gives a normal; collinear pairs cross to zero and are
                // dropped.
                Vector3 n = Vector3.Cross(vs[j], vs[k]).normalized;
                if (n.magnitude != 0)
                    normals.Add(n);
            }
        }
        bool same = true;
        for (int i = 1; i < normals.Count; i++) {
            // Normals facing opposite ways count as agreeing, and Unity's == on Vector3 allows
            // tiny differences.
            if ((normals[i - 1] != normals[i])
            && (normals[i - 1] != -normals[i])) {
                same = false;
                break;
            }
        }
        if (same) {
            this.normal = normals[0];
        }
        else {
            // On disagreement, normal keeps its previous value.
            Debug.Log("wrong plane");
        }
    }
}
