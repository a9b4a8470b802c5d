// Replacement for the BansheeGz BGCurve spline library's math component: the curve is a polyline
// through the given points; GetDistance is its length and CalcPositionByDistance the point that
// far along it.
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGSpline.Components
{
    public class BGCcMath : MonoBehaviour
    {
        /// <summary>The curve's points, in world space.</summary>
        public List<Vector3> points = new List<Vector3>();

        public float GetDistance()
        {
            float length = 0f;
            for (int i = 1; i < points.Count; i++) length += Vector3.Distance(points[i - 1], points[i]);
            return length;
        }

        public Vector3 CalcPositionByDistance(float distance, bool calculateTangent)
        {
            if (points.Count == 0) return Vector3.zero;
            for (int i = 1; i < points.Count; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (distance <= segment && segment > 0f) return Vector3.Lerp(points[i - 1], points[i], distance / segment);
                distance -= segment;
            }
            return points[points.Count - 1];
        }
    }
}
