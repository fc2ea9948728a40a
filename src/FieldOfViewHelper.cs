/*
 * Angle helpers and a comparer that FieldOfView uses to order hit points from left to right and to
 * express directions as signed angles about an up axis. AngleDir finds which side of fwd targetDir
 * lies on from the sign of their cross product projected onto up, and gives 0 for parallel or
 * opposite vectors. ContAngle turns that into a 0 to 360 sweep, and ContAngle180 into a signed
 * angle.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldOfViewHelper
{
    public class Vector3Sorter : IComparer<Vector3>
    {
        private Vector3 basePosition;
        private Vector3 baseVector;
        private Vector3 baseUp;

        public Vector3Sorter(Vector3 position, Vector3 forward, float angle, Vector3 up)
        {
            basePosition = position;
            // Angles are measured from the left edge of the view. With a 90 degree view, a point
            // straight ahead sorts at 45 and a point on the right edge at 90.
            Quaternion rotation = Quaternion.AngleAxis(-angle * 0.5f, up);
            baseVector = rotation * forward;
            baseUp = up;
        }

        public int Compare(Vector3 lhs, Vector3 rhs)
        {
            float leftAngle = FieldOfViewHelper.ContAngle(baseVector, lhs - basePosition, baseUp);
            float rightAngle = FieldOfViewHelper.ContAngle(baseVector, rhs - basePosition, baseUp);
            return leftAngle.CompareTo(rightAngle);
        }
    }


    public static float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        float angle = Vector3.Angle(fwd, targetDir);

        if (AngleDir(fwd, targetDir, up) == -1)
        {
            angle = 360.0f - angle;

            // A reading just under 360 folds to a small negative value, so directions almost on
            // fwd don't sort last.
            if (angle > 359.98f)
            {
                angle -= 360.0f;
            }

            return angle;
        }

        return angle;
    }

    public static float ContAngle180(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        float angle = Vector3.Angle(fwd, targetDir);

        if (AngleDir(fwd, targetDir, up) == -1)
        {
            angle = 360.0f - angle;

            if (angle > 359.98f)
            {
                angle -= 360.0f;
            }

            // Left-side readings above 180 become negative. For example, local (-1,0,1) against
            // forward gives 315, which becomes -45.
            if (angle > 180.0f)
            {
                angle -= 360;
            }

            return angle;
        }

        return angle;
    }

    public static int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 right = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(right, up);

        if (dir > 0.0)
        {
            return 1;
        }
        else if (dir < 0.0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
