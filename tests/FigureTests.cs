using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class FigureTests
{
    static CanvasManager3D Canvas(int pointCount)
    {
        CanvasManager3D cm = new GameObject().AddComponent<CanvasManager3D>();
        for (int i = 0; i < pointCount; i++)
            cm.createPoint();
        return cm;
    }

    [Fact]
    public void BuildsAFigure()
    {
        CanvasManager3D cm = Canvas(3);
        cm.setPoint("B", 3, 0, 0);
        cm.setPoint("C", 3, 4, 0);
        cm.createLine("A", "B");
        cm.createLine("B", "C");
        cm.setLine("AB", 2);
        cm.createConstraint(cm.GetLine("AB"), cm.GetLine("BC"), ConstraintType.LineEqual);

        Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(3, 4, 0) }, cm.GetPoints());
        Assert.Null(cm.GetLine("BA"));
        List<Constraint> onA = cm.GetPoint("A").constraints;
        Assert.Equal(2, onA.Count);
        Assert.Equal(1f, onA[0].getConstraintValue(), 4);
        Assert.Equal(1f, onA[1].getConstraintValue(), 4);
    }

    [Fact]
    public void PlaneNormalFollowsAMovedPoint()
    {
        Point a = new Point(0, 0, 0, "A");
        Point b = new Point(1, 0, 0, "B");
        Point c = new Point(0, 1, 0, "C");
        Plane plane = new Plane(new List<Point> { a, b, c });
        c.addPlane(plane);
        Assert.True(plane.normal == new Vector3(0, 0, 1));

        c.setPoint(0, 0, 1);
        c.update();
        Assert.True(plane.normal == new Vector3(0, -1, 0));
    }

    // Solving that does not end within the time fails the test instead of hanging the run.
    static void Solve(CanvasManager3D cm)
    {
        Assert.True(Task.Run(cm.calculateDig).Wait(20000), "solving did not end");
    }

    static void AssertLength(CanvasManager3D cm, string line, float length)
    {
        Assert.InRange(cm.GetLine(line).getLength(), length - 0.002f, length + 0.002f);
    }

    [Fact]
    public void SolvesATriangle()
    {
        CanvasManager3D cm = Canvas(3);
        cm.createLine("A", "B", 3);
        cm.createLine("B", "C", 4);
        cm.createLine("A", "C", 5);
        Solve(cm);

        Assert.True(cm.GetPoints()[0] == new Vector3(0, 0, 0));
        AssertLength(cm, "AB", 3);
        AssertLength(cm, "BC", 4);
        AssertLength(cm, "AC", 5);
    }

    [Fact]
    public void SolvingPlacesChainsGroupsAndEqualLines()
    {
        // A chain is placed exactly, each point straight on from where it stood.
        CanvasManager3D chain = Canvas(3);
        chain.createLine("A", "B", 3);
        chain.createLine("B", "C", 4);
        Solve(chain);
        Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(-3, 0, 0), new Vector3(-7, 0, 0) }, chain.GetPoints());

        // An unlinked group is placed from its own first point, which keeps where it stood.
        CanvasManager3D groups = Canvas(4);
        groups.setPoint("C", 5, 6, 7);
        groups.createLine("A", "B", 3);
        groups.createLine("C", "D", 4);
        Solve(groups);
        Assert.True(groups.GetPoint("C").getState() == State.confirm);
        Assert.True(groups.GetPoints()[2] == new Vector3(5, 6, 7));
        AssertLength(groups, "AB", 3);
        AssertLength(groups, "CD", 4);

        // A line made equal to a placed one takes its length.
        CanvasManager3D equal = Canvas(3);
        equal.createLine("A", "B", 3);
        equal.createLine("B", "C");
        equal.createConstraint(equal.GetLine("AB"), equal.GetLine("BC"), ConstraintType.LineEqual);
        Solve(equal);
        AssertLength(equal, "BC", 3);

        // Points tied by lines with no length keep where they stood, and a length between them holds.
        CanvasManager3D free = Canvas(4);
        free.setPoint("B", 1, 2, 3);
        free.setPoint("D", 0, 5, 0);
        free.createLine("A", "B");
        free.createLine("B", "C", 3);
        free.createLine("C", "D");
        Solve(free);
        Assert.True(free.GetPoints()[1] == new Vector3(1, 2, 3));
        Assert.True(free.GetPoints()[3] == new Vector3(0, 5, 0));
        AssertLength(free, "BC", 3);
    }

    [Fact]
    public void SolvingConfirmsAPointPlacedFromSeveralLines()
    {
        // C is placed from AC and BC together while CD waits for D, which then takes three lines.
        string[] edges = { "AB", "AC", "AD", "BC", "BD", "CD" };
        CanvasManager3D tetrahedron = Canvas(4);
        foreach (string l in edges)
            tetrahedron.createLine(l.Substring(0, 1), l.Substring(1), 2);
        Solve(tetrahedron);
        foreach (string l in edges)
            AssertLength(tetrahedron, l, 2);
    }
}
