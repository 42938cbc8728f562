/*
 * A segment between two Points that caches its unit direction and a state derived from its
 * endpoints' states, and that supplies the gradient used by constraint solving.
 */
using UnityEngine;

public class Line {
    public Point point1;
    public Point point2;
    /// <summary>
    /// Stale once an endpoint moves, until updateDirection runs.
    /// </summary>
    public Vector3 direction;
    public State lineState=State.unknown;
    public Line(Point p1, Point p2) {
        this.point1 = p1;
        this.point2 = p2;
        this.direction = new Vector3(p2.x - p1.x, p2.y - p1.y, p2.z - p1.z).normalized;
    }

    public float getLength() {
        return (new Vector3(point2.x - point1.x, point2.y - point1.y, point2.z - point1.z)).magnitude;
    }

    /// <summary>
    /// Both endpoints confirm give confirm, one gives halfconfirm, none gives unknown.
    /// </summary>
    public void updateDirection() {
        this.direction = new Vector3(point2.x - point1.x, point2.y - point1.y, point2.z - point1.z).normalized;
        if (point1.getState() == State.confirm) {
            if(point2.getState()==State.confirm)
            lineState = State.confirm;
            else
            lineState = State.halfconfirm;
        }
        else if (point2.getState() == State.confirm)
            lineState = State.halfconfirm;
        else
            lineState = State.unknown;
    }

    /// <summary>
    /// Unit vector from the other endpoint toward p; Unity normalizes a zero vector to zero when
    /// the ends coincide.
    /// </summary>
    public Vector3 getDirection(Point p) {
        Point start = getAnotherPoint(p);
        return (new Vector3(p.x - start.x, p.y - start.y, p.z - start.z)).normalized;
    }

    /// <summary>
    /// Endpoints are matched by name, not by reference; returns null when p matches neither.
    /// </summary>
    public Point getAnotherPoint(Point p) {
        if (p.name.Equals(point1.name))
            return point2;
        else if (p.name.Equals(point2.name))
            return point1;
        else
            return null;
    }

    /// <summary>
    /// Gradient of the squared length for the endpoint whose state compares greater, point1 on a
    /// tie: with point1 at (3,0,0) and point2 at the origin, it is (6,0,0) for point1.
    /// </summary>
    public Gradient getGradient() {
        if (point2.getState() > point1.getState()) {
            Vector3 gra= new Vector3(2 * point2.x - 2 * point1.x, 2 * point2.y - 2 * point1.y, 2 * point2.z - 2 * point1.z);
            return new Gradient(point2, gra);
        }
        else {
            Vector3 gra = new Vector3(2 * point1.x - 2 * point2.x, 2 * point1.y - 2 * point2.y, 2 * point1.z - 2 * point2.z);
            return new Gradient(point1, gra);
        }
    }

    public void setConstraint(Constraint c) {
        this.point1.constraints.Add(c);
        this.point2.constraints.Add(c);
    }

}
