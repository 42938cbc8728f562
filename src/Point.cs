/*
 * A named position in space that keeps the lines, vectors, planes and constraints attached to it,
 * along with a solving state. Moving a point is followed by update to refresh the cached geometry,
 * and setState pushes a new state to its lines and then to its constraints.
 */
using System.Collections.Generic;
using UnityEngine;

public class Point {
    public string name;
    public float x;
    public float y;
    public float z;

    public List<Line> lines;
    public List<Vector> vectors;
    public List<Plane> planes;
    public List<Constraint> constraints;

    State pointState=State.unknown;

    public Point(float x, float y, float z, string n="") {
        this.x = x;
        this.y = y;
        this.z = z;
        lines = new List<Line>();
        vectors = new List<Vector>();
        planes = new List<Plane>();
        constraints = new List<Constraint>();
        // An empty n leaves name null, and Line matches endpoints by name.
        if (n.Length != 0)
            this.name = n;
    }

    public void addLine(Line l) {
        lines.Add(l);
    }

    public void addVector(Vector v) {
        vectors.Add(v);
    }

    public void addPlane(Plane p) {
        planes.Add(p);
    }

    public void setPoint(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public void setPoint(Point p) {
        this.x = p.x;
        this.y = p.y;
        this.z = p.z;
    }

    /// <summary>
    /// Returns a new, unnamed point with empty lists and state unknown; this point is unchanged.
    /// </summary>
    public Point add(Vector3 v) {
        Point p = new Point(x, y, z);
        p.x += v.x;
        p.y += v.y;
        p.z += v.z;
        return p;
    }

    /// <summary>
    /// Unlike add, this changes p itself and returns it, so p += v moves the caller's point.
    /// </summary>
    public static Point operator +(Point p, Vector3 v) {
        p.x += v.x;
        p.y += v.y;
        p.z += v.z;
        return p;
    }

    public void update() {
        foreach (Line l in lines) {
            l.updateDirection();
        }
        foreach(Vector v in vectors) {
            v.updateDirection();
        }
        foreach(Plane p in planes) {
            p.updateNormal();
        }
    }

    /// <summary>
    /// Lines are refreshed before constraints because checkState reads the lineState that
    /// updateDirection sets.
    /// </summary>
    public void setState(State s) {
        pointState = s;
        foreach(Line l in lines){
            l.updateDirection();
        }
        foreach (Constraint c in constraints) {
            c.checkState();
        }
    }

    public State getState() {
        return pointState;
    }

    /// <summary>
    /// Recounts constraint states and returns a code: 0 when all are confirm, which includes having
    /// none; 1 when any is halfconfirm; 2 when none is either; 3, leaving pointState as it was,
    /// when some are confirm and none halfconfirm.
    /// </summary>
    public int checkConstraint() {
        int confirm = 0;
        int halfconfirm = 0;
        foreach (Constraint c in constraints) {
            if (c.getState() == State.confirm)
                confirm++;
            else if (c.getState() == State.halfconfirm)
                halfconfirm++;
        }
        if (confirm == constraints.Count) {
            pointState = State.confirm; 
            return 0;
        }
        else if (halfconfirm != 0) {
            pointState = State.halfconfirm;
            return 1;
        }
        else if (confirm == 0 && halfconfirm == 0) {
            pointState = State.unknown;
            return 2;
        }
        else
            return 3;
    }
}
