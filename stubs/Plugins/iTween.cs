// Replacement for iTween's path helpers and the iTweenPath component of its path editor add-on:
// a path is the polyline through its nodes, measured by length.
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static float PathLength(Vector3[] path)
    {
        float length = 0f;
        for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
        return length;
    }

    /// <summary>The point at percent (0..1) of the path's length.</summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 0) return Vector3.zero;
        float left = Mathf.Clamp01(percent) * PathLength(path);
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (left <= segment && segment > 0f) return Vector3.Lerp(path[i - 1], path[i], left / segment);
            left -= segment;
        }
        return path[path.Length - 1];
    }
}

/// <summary>A named path placed in a scene; it registers itself by name when enabled.</summary>
public class iTweenPath : MonoBehaviour
{
    public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
    public string pathName = string.Empty;
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { if (!paths.ContainsKey(pathName)) paths.Add(pathName, this); }
    void OnDisable() { if (paths.TryGetValue(pathName, out iTweenPath p) && p == this) paths.Remove(pathName); }
}
