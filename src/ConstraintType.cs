/// <summary>
/// Names two kinds of constraint, LineLength and LineEqual.
/// </summary>
public enum ConstraintType {
    LineLength,
    LineEqual
}
