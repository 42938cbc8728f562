/*
 * Holds named points and the lines between them, and can attach length constraints through
 * createLine, setLine and createConstraint. calculateDig places the points by walking the point
 * graph breadth-first from one start point. Each point is confirmed either freely or by solving
 * its half-confirmed constraints, and the walk is reseeded for groups that no line links to the
 * points already visited. The start, and points confirmed without constraints, get x raised by
 * 1000. At the end every handled point has 1000 taken off x, and the result is logged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CanvasManager3D : MonoBehaviour
{
    /// <summary>
    /// Points keyed by name; createPoint ignores a name already present, so each key maps to one
    /// point.
    /// </summary>
    private Dictionary<string, Point> points;
    /// <summary>
    /// Lines keyed by the two endpoint names joined in argument order, so A to B is "AB", while B
    /// to A would be the separate key "BA".
    /// </summary>
    private Dictionary<string, Line> lines;

    private List<Vector> vectors;
    private List<Angle> angles;
    private List<Constraint> constraints;
    /// <summary>
    /// Fills every collection so the public methods can be called right after construction.
    /// </summary>
    public CanvasManager3D()
    {
        points = new Dictionary<string, Point>();
        lines = new Dictionary<string, Line>();
        vectors = new List<Vector>();
        angles = new List<Angle>();
        constraints = new List<Constraint>();
    }

    public void calculateDig()
    {
        Point start = null;
        // The start is whichever point the dictionary enumerates first; with no points there is
        // nothing to place.
        if(points.Count != 0)
        {
            start = points.First().Value;
        }
        else
        {
            return;
        }
        // The start is fixed at x = 1000, so after the final shift of 1000 it ends at the origin
        // (0, 0, 0).
        start.setPoint(1000, 0,0);
        start.setState(State.confirm);

        // handled collects each point whose place is final; the closing shift runs over it, and
        // comparing it with points.Count tells when unlinked groups remain.
        HashSet<Point> handled = new HashSet<Point>();
        Queue<Point> queue = new Queue<Point>();

        queue.Enqueue(start);
        bool firstFlag = true;
        while (queue.Count != 0 & firstFlag)
        {
            // Peek, not Dequeue: each branch below decides whether the point leaves the queue or
            // goes to the back.
            Point temp = queue.Peek();

            //迭代过程中加入相邻的点
            foreach (Line l in temp.lines)
            {
                // A neighbour already waiting or already handled is not enqueued again, so each
                // point sits in the queue at most once.
                Point p = l.getAnotherPoint(temp);
                if(!queue.Contains(p) && !handled.Contains(p))
                    queue.Enqueue(p);
            }

            //如果当前点被确定，直接出队
            if (temp.getState() == State.confirm)
            {
                queue.Dequeue();
                handled.Add(temp);
            }
            else
            {
                //计算当前点的约束情况  0->确定 1->已确定过一部分 2->无法确定
                int flag = temp.checkConstraint();
                if (flag == 0)
                {
                    // Tied by no constraint: kept where it stands, plus the 1000 that the end takes off.
                    temp.x += 1000;
                    temp.setState(State.confirm);
                    queue.Dequeue();
                    handled.Add(temp);
                }else if(flag == 1)
                {
                    // Only constraints in the halfconfirm state are gathered; the point's other
                    // constraints take no part in this step.
                    List<Constraint> halfConstraints = new List<Constraint>();
                    foreach (Constraint c in temp.constraints)
                    {
                        if (c.getState() == State.halfconfirm)
                        {
                            halfConstraints.Add(c);
                        }
                    }
                    // One half-confirmed constraint is solved directly. Several are retried
                    // together for up to 10000 rounds, until every value is within 0.001 of zero.
                    if (halfConstraints.Count == 1)
                    {
                        halfConstraints.First().calculateConstraint(temp);
                    }
                    else
                    {
                        int count = 0;
                        bool solved = false;
                        while(count < 10000)
                        {
                            foreach(Constraint c in halfConstraints)
                            {
                                c.tryCalculateConstraint(temp);
                            }
                            if(checkConstraints(halfConstraints))
                            {
                                // Once the whole set is within tolerance, the constraints and the
                                // point are confirmed together.
                                solved = true;
                                foreach (Constraint c in halfConstraints)
                                {
                                    c.setState(State.confirm);
                                }
                                temp.setState(State.confirm);
                                break;
                            }
                            count++;
                        }
                        // After 10000 rounds without meeting the tolerance, the constraints go
                        // back to halfconfirm and the point stays unconfirmed, to be tried again
                        // on a later turn.
                        if(!solved)
                        {
                            foreach (Constraint c in halfConstraints)
                            {
                                c.setState(State.halfconfirm);
                            }
                        }
                    }
                    // The point goes to the back of the queue either way; if it was confirmed
                    // here, its next turn finds it confirmed and moves it to handled.
                    queue.Dequeue();
                    queue.Enqueue(temp);
                }
                else if(flag == 2)
                {
                    // Dequeued first so the All test sees only the other points; on an empty queue
                    // All returns true, so a lone point that cannot be placed is confirmed as
                    // free.
                    queue.Dequeue();
                    // When no point left in the queue can be placed from a confirmed one, this one
                    // is free: it is confirmed where it stands, plus the 1000 that the end takes off.
                    if (queue.All(q => q.getState() != State.confirm && q.checkConstraint() == 2))
                    {
                        temp.x += 1000;
                        temp.setState(State.confirm);
                        handled.Add(temp);
                    }
                    else
                        queue.Enqueue(temp);
                }
                else
                {
                    // Any other value from checkConstraint just rotates the point to the back of
                    // the queue.
                    queue.Dequeue();
                    queue.Enqueue(temp);
                }
            }

            // Handles unlinked groups. When the queue drains with points left, the first unhandled
            // point seeds it: placed and confirmed like the start, so after the shift back it keeps
            // its coordinates.
            if(queue.Count == 0 && handled.Count != points.Count)
            {
                // Only the first unhandled point in enumeration order is seeded; its neighbours
                // join the queue when it is peeked on the next pass.
                foreach(KeyValuePair<string, Point> p in points)
                {
                    if(!handled.Contains(p.Value))
                    {
                        p.Value.x += 1000;
                        p.Value.setState(State.confirm);
                        queue.Enqueue(p.Value);
                        break;

                    }
                }
            }
        }

        // Every handled point loses the 1000: the start, set to (1000, 0, 0), ends at (0, 0, 0),
        // and a free point standing at x = 3 was raised to 1003 and returns to 3.
        foreach(Point p in handled)
        {
            p.x -= 1000;
        }


        PrintPoints();
    }

    public void createPoint(string name = "")
    {
        // An empty name picks the first single letter from A upward not yet used as a key: with A
        // and B taken, the new point is named C. A null name throws on Equals.
        if (name.Equals(""))
        {
            char c = 'A';
            while (points.ContainsKey(c.ToString()))
            {
                c ++;
            }
            name = c.ToString();
        }
        // A name already in use is ignored, leaving the existing point and its coordinates
        // unchanged; new points start at the origin.
        if(!points.ContainsKey(name))
        {
            Point p = new Point(0, 0, 0, name);
            points.Add(name, p);
        }
        
    }

    public void setPoint(string name, float x, float y, float z)
    {
        // Unknown names are ignored; for a known point the coordinates are written before update
        // is called.
        if (points.ContainsKey(name))
        {
            Point p = points[name];

            p.setPoint(x, y, z);
            p.update();
        }
    }

    public Point GetPoint(string name)
    {
        if (points.ContainsKey(name))
        {
            return points[name];
        }
        else return null;
    }

    public Vector3[] GetPoints()
    {
        // Positions are copied into new Vector3 values in dictionary enumeration order, so later
        // moves of the points do not change the returned array.
        Vector3[] result = new Vector3[points.Count];
        int i = 0;
        foreach(KeyValuePair<string, Point> p in points)
        {
            result[i] = new Vector3(p.Value.x, p.Value.y, p.Value.z);
            i++;
        }
        return result;
    }

    public void createLine(string n1, string n2, float length = 0)
    {
        Point p1 = null;
        Point p2 = null;
        // Both endpoints must already exist; if either name is missing, no line and no constraint
        // are made.
        points.TryGetValue(n1, out p1);
        points.TryGetValue(n2, out p2);
        if(p1 != null && p2 != null)
        {
            Line line = new Line(p1, p2);
            // A length of 0 means no length constraint; any other value, negative included, adds a
            // LineLength constraint holding the line and the length.
            if(length != 0)
            {
                createConstraint(line, length, ConstraintType.LineLength);
            }
            // The same pair in the same order gives the same key, and the indexer assignment
            // overwrites the stored line.
            string key = p1.name + p2.name;
            lines[key] = line;
            p1.addLine(line);
            p2.addLine(line);
        }
    }

    public void setLine(string n, float length)
    {
        // n is a key as built by createLine, such as "AB"; an unknown key adds nothing.
        Line l = null;
        lines.TryGetValue(n, out l);
        if (l != null)
        {
            createConstraint(l, length, ConstraintType.LineLength);
        }
    }

    public Line GetLine(string n)
    {
        // Returns null when no line has that key.
        Line l = null;
        lines.TryGetValue(n, out l);
        return l;
    }
    public List<Line> GetLines()
    {
        // Builds a new list on each call, so adding to the result does not add lines here.
        List<Line> result = new List<Line>();
        foreach (KeyValuePair<string, Line> l in lines)
        {
            result.Add(l.Value);
        }
        return result;
    }

    /// <summary>
    /// For a line length, obj1 is the Line and obj2 the boxed float length; the constraint is
    /// stored in this manager's constraints list.
    /// </summary>
    public void createConstraint(object obj1, object obj2, ConstraintType type)
    {
        Constraint c = new Constraint(type, obj1, obj2);
        constraints.Add(c);
    }


    private void PrintPoints()
    {
        // Each point is logged as name:(x, y, z), then each line as key:length.
        foreach(KeyValuePair<string, Point> kp in points) {
            Point p = kp.Value;
            Debug.Log(p.name + ":(" + p.x + ", " + p.y + ", " + p.z + ")");
        }

        foreach (KeyValuePair<string, Line> kp in lines)
        {
            Line l = kp.Value;

            Debug.Log(kp.Key + ":" + l.getLength());

        }

    }

    /// <summary>
    /// True when every constraint's value is within 0.001 of zero; an empty list gives true.
    /// </summary>
    bool checkConstraints(List<Constraint> constraint)
    {
        bool flag = true;
        // The scan stops at the first value whose magnitude exceeds 0.001; a value of exactly
        // 0.001 still passes.
        foreach(Constraint c in constraint)
        {
            if(Mathf.Abs(c.getConstraintValue()) > 0.001f)
            {
                flag = false;
                break;
            }
        }
        return flag;
    }

}
