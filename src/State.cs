/// <summary>
/// Ordered so that a greater state is less settled: confirm &lt; halfconfirm &lt; unknown.
/// </summary>
public enum State {
    confirm,
    halfconfirm,
    unknown
}
