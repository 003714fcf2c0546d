/*
 * Samples a Bezier curve through the given control points with De Casteljau's method, repeatedly
 * blending neighbouring points for each t.
 */
using System.Collections.Generic;
using UnityEngine;

public class Curver : MonoBehaviour
{
    public static Vector3[] MakeSmoothCurve(Vector3[] arrayToCurve, float smoothness)
    {
        List<Vector3> points, curvedPoints;
        int pointsLength = 0;
        int curvedLength = 0;

        // A smoothness below 1 is raised to 1 so that at least as many samples as points are
        // produced.
        if (smoothness < 1.0f)
        {
            smoothness = 1.0f;
        }

        pointsLength = arrayToCurve.Length;

        // For example, 4 points with smoothness 2 give 7, so 8 samples are taken at t = 0, 1/7 ...
        // 1.
        curvedLength = (pointsLength * Mathf.RoundToInt(smoothness)) - 1;
        curvedPoints = new List<Vector3>(curvedLength);

        float t = 0.0f;
        for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < curvedLength + 1; pointInTimeOnCurve++)
        {
            t = Mathf.InverseLerp(0, curvedLength, pointInTimeOnCurve);

            // Each sample works on a fresh copy, because blending overwrites the points in place.
            points = new List<Vector3>(arrayToCurve);

            for (int j = pointsLength - 1; j > 0; j--)
            {
                for (int i = 0; i < j; i++)
                {
                    points[i] = (1 - t) * points[i] + t * points[i + 1];
                }
            }

            curvedPoints.Add(points[0]);
        }

        return (curvedPoints.ToArray());
    }
}
