// Stand-in for the A* pathfinding asset's Seeker and Path: with no obstacle graph here, a path is
// the straight line from start to end, delivered to the callback at once.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error;
    }

    public class Seeker : MonoBehaviour
    {
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            var path = new Path { vectorPath = new List<Vector3> { start, end } };
            callback?.Invoke(path);
            return path;
        }

        public bool IsDone() => true;
    }
}
