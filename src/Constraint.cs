/*
 * Ties two objects together under a rule and solves a point against it. A LineLength constraint
 * pairs a Line with a boxed float length, and LineEqual pairs two Lines; the constructor registers
 * the constraint on each endpoint involved. checkState derives the constraint's state from its
 * lines. calculateConstraint moves a point to satisfy the rule exactly, while
 * tryCalculateConstraint instead nudges it by one small step built from getConstraintValue and
 * getGradient.
 */
using UnityEngine;

public class Constraint {

    public object Object1;
    public object Object2;
    ConstraintType constraintType;
    State state = State.unknown;

    public Constraint(ConstraintType type, object obj1, object obj2) {
        Object1 = obj1;
        Object2 = obj2;
        constraintType = type;
        
        // Only these two types are registered with points. For LineLength, obj2 must be a boxed
        // float or the cast throws.
        switch (type) 
        {
            case ConstraintType.LineLength:
                {
                    var line = (Line)obj1;
                    var length = (float)obj2;
                    line.setConstraint(this);
                    break;
                }
            case ConstraintType.LineEqual:
                {
                    var line1 = (Line)obj1;
                    var line2 = (Line)obj2;
                    line1.setConstraint(this);
                    line2.setConstraint(this);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Signed error of the rule, zero when it holds. For LineLength it is the current length minus
    /// the wanted one, so a line of 5 that should be 3 gives 2. For LineEqual the line whose
    /// lineState compares greater is measured first; on a tie it is line2 minus line1.
    /// </summary>
    public float getConstraintValue() {
        float value = 0;
        switch (constraintType) {
            case ConstraintType.LineLength:
                {
                    var line = (Line)Object1;
                    var length = (float)Object2;
                    value = line.getLength() - length;
                    break;
                }
            case ConstraintType.LineEqual:
                {
                    var line1 = (Line)Object1;
                    var line2 = (Line)Object2;
                    if (line1.lineState > line2.lineState) {
                        value = line1.getLength()-line2.getLength();
                    }
                    else {
                        value = line2.getLength() - line1.getLength();
                    }
                    break;
                }
            default:
                break;
        }
        return value;
    }

    /// <summary>
    /// Picks the same line that getConstraintValue measures first, so the error and the gradient
    /// refer to one line; other types give null.
    /// </summary>
    public Gradient getGradient() {
        switch (constraintType) {
            case ConstraintType.LineLength:
                {
                    var line = (Line)Object1;
                    return line.getGradient();
                }
            case ConstraintType.LineEqual:
                {
                    var line1 = (Line)Object1;
                    var line2 = (Line)Object2;
                    if (line1.lineState > line2.lineState) {
                        return line1.getGradient();
                    }
                    else {
                        return line2.getGradient();

                    }
                }
            default:
                return null;
        }
    }

    public void setState(State s) {
        this.state = s;
    }

    public State getState() {
        return this.state;
    }

    /// <summary>
    /// LineEqual is confirm only when both lines are, halfconfirm when one is confirm and the other
    /// halfconfirm, and unknown in every other case, including confirm beside unknown.
    /// </summary>
    public void checkState() {
        switch (constraintType) {
            case ConstraintType.LineLength:
                {
                    var line = (Line)Object1;
                    setState(line.lineState);
                    break;
                }
            case ConstraintType.LineEqual:
                {
                    var line1 = (Line)Object1;
                    var line2 = (Line)Object2;
                    if ((line1.lineState == State.confirm && line2.lineState == State.confirm)) {
                        setState(State.confirm);
                    }
                    else if ((line1.lineState == State.confirm && line2.lineState == State.halfconfirm) || (line2.lineState == State.confirm && line1.lineState == State.halfconfirm)) {
                        setState(State.halfconfirm);
                    }
                    else {
                        setState(State.unknown);
                    }
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Places target exactly; target must be an endpoint of the line used, matched by name. The new
    /// position is the other endpoint plus the unit direction toward target times the length: with
    /// the other end at the origin, target at (3,4,0) and length 10, it becomes (6,8,0). setState
    /// then refreshes the point's lines and constraints.
    /// </summary>
    public void calculateConstraint(Point target) {
        switch (constraintType) {
            case ConstraintType.LineLength: {
                    var line = (Line)Object1;
                    var length = (float)Object2;
                    var anotherP = line.getAnotherPoint(target);
                    var direction=line.getDirection(target);
                    target.setPoint(anotherP.add(direction*length));
                    target.setState(State.confirm);
                    break;
                }
            case ConstraintType.LineEqual:
                {
                    var line1 = (Line)Object1;
                    var line2 = (Line)Object2;
                    // The confirmed line supplies the length and the other line is resized. If
                    // neither line is confirmed, target keeps its position but is still marked
                    // confirm.
                    if (line1.lineState == State.confirm) {
                        var anotherP = line2.getAnotherPoint(target);
                        var direction =line2.getDirection(target);
                        target.setPoint(anotherP.add(direction*line1.getLength()));
                    }
                    else if (line2.lineState == State.confirm) {
                        var anotherP = line1.getAnotherPoint(target);
                        var direction = line1.getDirection(target);
                        target.setPoint(anotherP.add(direction * line2.getLength()));
                    }
                    target.setState(State.confirm);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Moves target by one gradient step without changing its state. Point's + operator changes the
    /// object in place, so the caller's point moves even though only the parameter is reassigned.
    /// </summary>
    public void tryCalculateConstraint(Point target) {
        switch (constraintType) {
            case ConstraintType.LineLength: {
                    var g = getGradient();
                    float value = getConstraintValue();
                    target += g.calculateGradient(value);           
                    break;
                }
            case ConstraintType.LineEqual:
                {
                    var g = getGradient();
                    float value = getConstraintValue();
                    target += g.calculateGradient(value);
                    break;
                }
            default:
                break;
        }
    }
}
