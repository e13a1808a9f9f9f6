/*
 * Precomputes, on first access to Instance, a fixed-count array of evenly spaced sample points and
 * a total length for every path in iTweenPath.paths at that moment, so movers can look up
 * positions by name without re-running iTween's interpolation each frame. GetPath and
 * GetPathLength hand out these cached results, the GetPointOnPath overloads map a 0..1 fraction to
 * a sample index, and GetPathBuffer builds an uncached array on demand. Paths registered after the
 * first access are not buffered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PathInfoBuffer
{
    private static PathInfoBuffer _instance;
    private PathInfoBuffer() { }
    /// <summary>
    /// Number of samples per buffered path; FillBuffer sizes the arrays from it once, and
    /// GetPointOnPath indexes them by its current value, so it must equal the length they were
    /// built with.
    /// </summary>
    public int samplePrecision = 8000;
    Dictionary<string, Vector3[]> _pathsBuffer;
    Dictionary<string, float> _lengthBuffer;

    public static PathInfoBuffer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PathInfoBuffer();
                _instance.Initialize();
            }
            return _instance;
        }
    }

    void Initialize()
    {
        _pathsBuffer = new Dictionary<string, Vector3[]>();
        _lengthBuffer = new Dictionary<string, float>();
        FillBuffer();
        FillLengthBuffer();
    }

    void FillBuffer()
    {
        _pathsBuffer.Clear();
        Vector3[] tempBuffer;
        foreach(KeyValuePair<string, iTweenPath> path in iTweenPath.paths)
        {
            tempBuffer = new Vector3[samplePrecision];
            for (int i = 0; i < tempBuffer.Length; i++)
            {
                // t = i/(n-1) puts the first sample at t = 0 and the last exactly at t = 1.
                tempBuffer[i] = iTween.PointOnPath(path.Value.nodes.ToArray(), (float)i / (float)(tempBuffer.Length - 1));
            }
            _pathsBuffer.Add(path.Key, tempBuffer);
        }
    }

    void FillLengthBuffer()
    {
        float length = 0f;
        _lengthBuffer.Clear();
        foreach (KeyValuePair<string, iTweenPath> path in iTweenPath.paths)
        {
            length = iTween.PathLength(path.Value.nodes.ToArray());
            _lengthBuffer.Add(path.Key, length);
        }
    }
    
    public static Vector3[] GetPathBuffer(string pathName,int _samplePrecision)
    {
       // Nothing is cached here; for an unknown name the returned array keeps its default zero
       // vectors.
       Vector3[] tempBuffer = new Vector3[_samplePrecision];
       // 计算
       if (iTweenPath.paths.ContainsKey(pathName))
       {
           iTweenPath path = iTweenPath.paths[pathName];       
           for (int i = 0; i < tempBuffer.Length; i++)
           {
               tempBuffer[i] = iTween.PointOnPath(path.nodes.ToArray(), (float)i / (float)(tempBuffer.Length - 1));
           }
       }
       
       return tempBuffer;
    }

    public Vector3[] GetPath(string pathName)
    {
        // Names are lowercased before lookup, so only keys stored in lowercase can be found; a
        // miss returns null.
        pathName = pathName.ToLower();
        if (_pathsBuffer.ContainsKey(pathName))
        {
            return _pathsBuffer[pathName];
        }
        return null;
    }

    public float GetPathLength(string pathName)
    {
        pathName = pathName.ToLower();
        if (_lengthBuffer.ContainsKey(pathName))
        {
            return _lengthBuffer[pathName];
        }
        return 0f;
    }

    public Vector3 GetPointOnPath(string pathName, float percent)
    {
        Vector3 nextVec;
        return GetPointOnPath(pathName, percent, out nextVec);
    }

    public Vector3 GetPointOnPath(string pathName, float percent,out Vector3 nextPoint)
    {
        if (_pathsBuffer.ContainsKey(pathName))
        {
            // Mathf.Lerp clamps percent to 0..1, so index stays within 0..samplePrecision-1; e.g.
            // percent 0.5 gives Lerp(0, 7999, 0.5) = 3999.5, truncated to 3999. The name is used
            // here without lowercasing.
            int index = (int)Mathf.Lerp(0f, (float)(samplePrecision - 1), percent);
            if (index == samplePrecision - 1)
            {
                // The last sample has no successor, so the next point is extrapolated by repeating
                // the final step: last + (last - previous).
                nextPoint = _pathsBuffer[pathName][index] * 2 - _pathsBuffer[pathName][index - 1];
            }
            else
            {
                nextPoint = _pathsBuffer[pathName][index + 1];
            }
            return _pathsBuffer[pathName][index];
        }
        SDebug.Log("No path buffer named " + pathName);
        nextPoint = Vector3.zero;
        return Vector3.zero;
    }

    public Vector3 GetPointOnPath(Vector3[] path,int Precision,float percent)
    {
        int index = (int)Mathf.Lerp(0f, (float)(Precision - 1), percent);
        return path[index];
    }
}
