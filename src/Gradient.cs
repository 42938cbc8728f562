/*
 * Holds a point with the gradient of a constraint's error and turns that gradient into a small
 * step for the point.
 */
using UnityEngine;

public class Gradient {
    public Point targetpoint;
    public Vector3 gradient;

    public Gradient(Point p, Vector3 g) {
        this.targetpoint = p;
        this.gradient = g;
    }

    /// <summary>
    /// On each axis the step goes against the gradient's sign when value is positive and along it
    /// otherwise, is sized by gradientLevel, and is then enlarged by a random share of itself; axes
    /// with a zero gradient keep a positive step.
    /// </summary>
    public Vector3 calculateGradient(float value) {
        Vector3 ret=new Vector3(gradientLevel(this.gradient.x), gradientLevel(this.gradient.y), gradientLevel(this.gradient.z));
        if (value > 0f) {
            if (gradient.x > 0f)
                ret.x *= -1f;
            if (gradient.y > 0f)
                ret.y *= -1f;
            if (gradient.z > 0f)
                ret.z *= -1f;
        }
        else {
            if (gradient.x < 0f)
                ret.x *= -1f;
            if (gradient.y < 0f)
                ret.y *= -1f;
            if (gradient.z < 0f)
                ret.z *= -1f;
        }
        ret += new Vector3(Random.Range(0f, ret.x), Random.Range(0f, ret.y), Random.Range(0f, ret.z));
        return ret;
    }

    /// <summary>
    /// Maps gradient size to step size: 0.05 gives 0.0001, 5 gives 0.01, 500 gives 1.
    /// </summary>
    public float gradientLevel(float input) {
        if (Mathf.Abs(input) < 0.1f)
            return 0.0001f;
        else if (Mathf.Abs(input) < 1f)
            return 0.001f;
        else if (Mathf.Abs(input) < 10)
            return 0.01f;
        else if (Mathf.Abs(input) < 100f)
            return 0.1f;
        else
            return 1f;
    }
}
