// A plain stand-in for the Unity engine, not the engine: only the members that the sources, the
// example and the tests call, so that the scripts build and run outside Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Assertions { }
namespace UnityEngine.UI { }

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        // Too small a vector normalises to zero.
        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? new Vector3(x / m, y / m, z / m) : new Vector3(0, 0, 0);
            }
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // Equal when the difference is shorter than 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Abs(float f) => Math.Abs(f);
        public static float Log(float f, float p) => (float)Math.Log(f, p);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Range here never returns b itself, because NextDouble stays below 1, whereas Unity's float
    /// Range includes both ends.
    /// </summary>
    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // Uniform between a and b, given in either order.
        public static float Range(float a, float b) => a + (b - a) * (float)source.NextDouble();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class GameObject
    {
        public Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return null;
        }

        // Calls the method of that name, private ones too, on each component that has it.
        public void SendMessage(string methodName)
        {
            // A name that no component has is skipped silently here, whereas Unity's SendMessage
            // by default logs an error when nothing receives it; this stub also never calls Start
            // or Update on its own.
            foreach (Component c in components.ToArray())
                Call(c, methodName);
        }

        static void Call(Component c, string methodName)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(c, null);
        }
    }

    public class Transform
    {
        /// <summary>
        /// up is a stored field here that a test sets directly, whereas in Unity it is computed
        /// from the rotation.
        /// </summary>
        public Vector3 up = new Vector3(0, 1, 0);
    }

    /// <summary>
    /// main is a plain field set by hand here, whereas in Unity it is read-only and finds the
    /// enabled camera tagged MainCamera.
    /// </summary>
    public class Camera : Component
    {
        // The camera that the example or a test sets up.
        public static Camera main;
    }

    public enum MeshTopology { Triangles }

    public class Mesh
    {
        public Vector3[] vertices = new Vector3[0];
        readonly Dictionary<int, int[]> indices = new Dictionary<int, int[]>();

        /// <summary>
        /// The topology argument is ignored here, whereas Unity keeps it for each submesh.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            this.indices[submesh] = (int[])indices.Clone();
        }

        public int[] GetIndices(int submesh)
        {
            return (int[])indices[submesh].Clone();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Sprite { }
}
