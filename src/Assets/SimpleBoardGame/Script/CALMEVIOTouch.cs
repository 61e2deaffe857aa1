/*
 * Hit-tests screen-space rectangles for touches and pointer positions in a Unity scene. Every
 * check builds corners from a Rect, with A at (x, y) and C at (x + width, y + height), and counts
 * a point as inside when its x and y lie between them, edges included. The TouchBound and HitBound
 * overloads return the rectangle centre or a chosen corner, with z equal to deep and w set to 1
 * when any given point is inside. The overloads taking TouchPos and Deviation instead return a
 * joystick-like offset from MoveValue, a hit flag and a point index. TouchFig copies live touch
 * positions into an array the array overloads can test, and when show is true the outline and
 * diagonals are drawn with Debug.DrawLine, through the camera when one is given.
 */
using UnityEngine;

/// <summary>
/// Every member is static and keeps no state between calls; apart from reading Input and drawing
/// debug lines, results depend only on the arguments, and the Rect and the points must share one
/// coordinate space.
/// </summary>
public static class CALMEVIOTouch
{
    /// <summary>
    /// Writes the position of touch i into FigPos[i] for each current touch and returns the same
    /// array. Entries at or past Input.touchCount keep whatever they held before the call. FigPos
    /// must have at least Input.touchCount elements, otherwise the indexing throws.
    /// </summary>
    public static Vector3[] TouchFig(Vector3[] FigPos)
    {
        // With no touches the loop does not run and FigPos comes back untouched.
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Touch.position is a Vector2 in screen pixels; storing it in a Vector3 sets z to 0.
            FigPos[i] = Input.GetTouch(i).position;
        }
        return FigPos;
    }
    /// <summary>
    /// Tests whether any of the points lies inside Bound and returns the rectangle centre in x, y
    /// and z with the hit flag in w. Example: Bound (100, 50, 200, 80) gives A (100, 50), C (300,
    /// 130) and centre (200, 90, deep); points {(10, 10), (250, 60)} give w = 1 because the second
    /// point is inside.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3[] Points, float deep, bool show, Camera Cameras)
    {
        // deep becomes z on every corner so ScreenToWorldPoint can place them deep units in front
        // of the camera.
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        // B is (x, y + height), the top-left corner in Unity screen space where y grows upward,
        // and D is the bottom-right; here they serve only the debug drawing.
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        // The implicit Vector3 to Vector4 conversion sets w to 0, so w stays 0 unless a point is
        // found inside.
        Vector4 pointMid = (pointC + pointA) * 0.5f;

        // The four edges and both diagonals are drawn in magenta for one frame, each corner
        // converted from screen to world space at depth deep.
        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }

        foreach (var Pos in Points)
        {
            // A is treated as the minimum and C as the maximum corner, so a Rect with negative
            // width or height has no inside point and w ends up 0.
            if (Pos.x < pointA.x || Pos.x > pointC.x || Pos.y < pointA.y || Pos.y > pointC.y)
            {
                pointMid.w = 0;
            }
        }
        foreach(var Pos in Points)
        {
            // Any single inside point sets w to 1, so the order of points does not matter; an
            // empty array leaves w at 0.
            if (Pos.x >= pointA.x && Pos.x <= pointC.x && Pos.y >= pointA.y && Pos.y <= pointC.y)
            {
                pointMid.w = 1;
            }
        }
        return pointMid;
    }
    /// <summary>
    /// Same hit test as the overload above, but x, y and z come from the corner or centre picked by
    /// URSGUIPosStates: Up_Left gives B, Up_Right C, Mid the centre, Down_Left A and Down_Right D.
    /// An enum value not listed in the switch leaves x, y and z at 0.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3[] Points, float deep, bool show, Camera Cameras, URSGUIPosState URSGUIPosStates)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = new Vector4();

        switch(URSGUIPosStates)
        {
            case URSGUIPosState.Up_Left:
                // Assigning a Vector3 to the Vector4 sets w to 0; the point loops below then set
                // the hit flag.
                pointMid = pointB;
                break;
            case URSGUIPosState.Up_Right:
                pointMid = pointC;
                break;
            case URSGUIPosState.Mid:
                pointMid = (pointC + pointA) * 0.5f;
                break;
            case URSGUIPosState.Down_Left:
                pointMid = pointA;
                break;
            case URSGUIPosState.Down_Right:
                pointMid = pointD;
                break;
        }

        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }

        foreach (var Pos in Points)
        {
            if (Pos.x < pointA.x || Pos.x > pointC.x || Pos.y < pointA.y || Pos.y > pointC.y)
            {
                pointMid.w = 0;
            }
        }
        foreach (var Pos in Points)
        {
            if (Pos.x >= pointA.x && Pos.x <= pointC.x && Pos.y >= pointA.y && Pos.y <= pointC.y)
            {
                pointMid.w = 1;
            }
        }
        return pointMid;
    }
    /// <summary>
    /// Vector2 form of the array test; only x and y are compared in any overload, so the result
    /// matches passing the same points as Vector3.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector2[] Points, float deep, bool show, Camera Cameras)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = (pointC + pointA) * 0.5f;

        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }

        foreach (var Pos in Points)
        {
            if (Pos.x < pointA.x || Pos.x > pointC.x || Pos.y < pointA.y || Pos.y > pointC.y)
            {
                pointMid.w = 0;
            }
        }
        foreach (var Pos in Points)
        {
            if (Pos.x >= pointA.x && Pos.x <= pointC.x && Pos.y >= pointA.y && Pos.y <= pointC.y)
            {
                pointMid.w = 1;
            }
        }
        return pointMid;
    }
    /// <summary>
    /// Single-point test: w is 1 when Point lies inside Bound, edges included, and 0 otherwise;
    /// Point.z is ignored.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3 Point, float deep, bool show, Camera Cameras)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = (pointC + pointA) * 0.5f;

        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }

        if (Point.x < pointA.x || Point.x > pointC.x || Point.y < pointA.y || Point.y > pointC.y)
        {
            pointMid.w = 0;
        }
        if (Point.x >= pointA.x && Point.x <= pointC.x && Point.y >= pointA.y && Point.y <= pointC.y)
        {
            pointMid.w = 1;
        }
        return pointMid;
    }
    /// <summary>
    /// Gives the same result as the single-Vector3 overload for a point that is already
    /// two-dimensional, such as a mouse position.
    /// </summary>
    public static Vector4 HitBound(Rect Bound, Vector2 Point, float deep, bool show, Camera Cameras)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = (pointC + pointA) * 0.5f;

        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }

        if (Point.x < pointA.x || Point.x > pointC.x || Point.y < pointA.y || Point.y > pointC.y)
        {
            pointMid.w = 0;
        }
        if (Point.x >= pointA.x && Point.x <= pointC.x && Point.y >= pointA.y && Point.y <= pointC.y)
        {
            pointMid.w = 1;
        }
        return pointMid;
    }
    /// <summary>
    /// Camera-free form: the debug lines use the corners directly as world positions, so the
    /// drawing matches the screen rectangle only when Bound is already in world units; the hit test
    /// is unchanged.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3[] Points, float deep, bool show)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = (pointC + pointA) * 0.5f;

        if (show)
        {
            Debug.DrawLine(pointA, pointB, Color.magenta);
            Debug.DrawLine(pointB, pointC, Color.magenta);
            Debug.DrawLine(pointC, pointD, Color.magenta);
            Debug.DrawLine(pointD, pointA, Color.magenta);
            Debug.DrawLine(pointA, pointC, Color.magenta);
            Debug.DrawLine(pointB, pointD, Color.magenta);
        }

        foreach (var Pos in Points)
        {
            if (Pos.x < pointA.x || Pos.x > pointC.x || Pos.y < pointA.y || Pos.y > pointC.y)
            {
                pointMid.w = 0;
            }
        }
        foreach (var Pos in Points)
        {
            if (Pos.x >= pointA.x && Pos.x <= pointC.x && Pos.y >= pointA.y && Pos.y <= pointC.y)
            {
                pointMid.w = 1;
            }
        }
        return pointMid;
    }
    /// <summary>
    /// Camera-free Vector2 array form; it returns the same centre and w as the camera overload
    /// given the same points.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector2[] Points, float deep, bool show)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = (pointC + pointA) * 0.5f;

        if (show)
        {
            Debug.DrawLine(pointA, pointB, Color.magenta);
            Debug.DrawLine(pointB, pointC, Color.magenta);
            Debug.DrawLine(pointC, pointD, Color.magenta);
            Debug.DrawLine(pointD, pointA, Color.magenta);
            Debug.DrawLine(pointA, pointC, Color.magenta);
            Debug.DrawLine(pointB, pointD, Color.magenta);
        }

        foreach (var Pos in Points)
        {
            if (Pos.x < pointA.x || Pos.x > pointC.x || Pos.y < pointA.y || Pos.y >pointC.y)
            {
                pointMid.w = 0;
            }
        }
        foreach (var Pos in Points)
        {
            if(Pos.x >= pointA.x && Pos.x <= pointC.x && Pos.y >= pointA.y && Pos.y <= pointC.y)
            {
                pointMid.w = 1;
            }
        }
        return pointMid;
    }
    /// <summary>
    /// Camera-free single-point form of the containment test.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3 Point, float deep, bool show)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = (pointC + pointA) * 0.5f;

        if (show)
        {
            Debug.DrawLine(pointA, pointB, Color.magenta);
            Debug.DrawLine(pointB, pointC, Color.magenta);
            Debug.DrawLine(pointC, pointD, Color.magenta);
            Debug.DrawLine(pointD, pointA, Color.magenta);
            Debug.DrawLine(pointA, pointC, Color.magenta);
            Debug.DrawLine(pointB, pointD, Color.magenta);
        }

        if (Point.x < pointA.x || Point.x > pointC.x || Point.y < pointA.y || Point.y > pointC.y)
        {
            pointMid.w = 0;
        }
        if (Point.x >= pointA.x && Point.x <= pointC.x && Point.y >= pointA.y && Point.y <= pointC.y)
        {
            pointMid.w = 1;
        }
        return pointMid;
    }
    /// <summary>
    /// Camera-free HitBound; apart from the drawing it returns the same value as the camera
    /// HitBound.
    /// </summary>
    public static Vector4 HitBound(Rect Bound, Vector2 Point, float deep, bool show)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector4 pointMid = (pointC + pointA) * 0.5f;

        if (show)
        {
            Debug.DrawLine(pointA, pointB, Color.magenta);
            Debug.DrawLine(pointB, pointC, Color.magenta);
            Debug.DrawLine(pointC, pointD, Color.magenta);
            Debug.DrawLine(pointD, pointA, Color.magenta);
            Debug.DrawLine(pointA, pointC, Color.magenta);
            Debug.DrawLine(pointB, pointD, Color.magenta);
        }

        if (Point.x < pointA.x || Point.x > pointC.x || Point.y < pointA.y || Point.y > pointC.y)
        {
            pointMid.w = 0;
        }
        if (Point.x >= pointA.x && Point.x <= pointC.x && Point.y >= pointA.y && Point.y <= pointC.y)
        {
            pointMid.w = 1;
        }
        return pointMid;
    }
    /// <summary>
    /// Returns the x and y of the last point, in array order, that lies inside Bound; when none is
    /// inside or Axis.z is not 0, TouchPos comes back unchanged. Only Axis.z is read, and in the
    /// Vector4 returned by the TouchPos/Deviation overloads of TouchBound, z holds the hit flag.
    /// </summary>
    public static Vector2 HasInBound(Rect Bound, Vector3[] Points, Vector2 TouchPos, Vector4 Axis)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y,0);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, 0);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, 0);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, 0);
        // Corners here use z 0, and containment again takes A as the minimum and C as the maximum,
        // edges included.
        for (int i = 0; i < Points.Length; i++)
        {
            if(Axis.z == 0)
            {
                if (Points[i].x >= pointA.x && Points[i].x <= pointC.x && Points[i].y >= pointA.y && Points[i].y <= pointC.y)
                {
                    // A later match overwrites an earlier one. Example: with Bound (100, 50, 200,
                    // 80) and points [(120, 60), (150, 70)], both are inside and (150, 70) is
                    // returned.
                    TouchPos = Points[i];
                }
            }
        }
        return TouchPos;
    }
    /// <summary>
    /// Single-point form: returns Point's x and y when Axis.z is 0 and Point is inside Bound,
    /// otherwise TouchPos.
    /// </summary>
    public static Vector2 HasInBound(Rect Bound, Vector3 Point, Vector2 TouchPos, Vector4 Axis)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, 0);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, 0);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, 0);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, 0);
        if (Axis.z == 0)
        {
            if (Point.x >= pointA.x && Point.x <= pointC.x && Point.y >= pointA.y && Point.y <= pointC.y)
            {
                TouchPos = Point;
            }
        }
        return TouchPos;
    }
    /// <summary>
    /// Joystick-style test over several points: x and y hold MoveValue of the offset from TouchPos
    /// to the inside point, z is 1 when any point is inside and 0 otherwise, and w is that point's
    /// index. With no point inside, Move stays zero, so x, y, z and w are all 0, and w alone cannot
    /// tell this apart from index 0.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3[] Points, float deep, bool show, Camera Cameras , Vector2 TouchPos, float Deviation)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        // Sorts.x collects the hit flag and Sorts.y the index; these and Move all start at 0.
        Vector2 Move = new Vector2();
        Vector4 pointMid = new Vector4();
        Vector2 Sorts = new Vector2();

        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }
        foreach (var Pos in Points)
        {
            if (Pos.x < pointA.x || Pos.x > pointC.x || Pos.y < pointA.y || Pos.y > pointC.y || Points.Length ==0)
            {
                Sorts.x = 0;
            }
        }
        for (int i = 0; i < Points.Length; i++)
        {
            // The last inside point in array order decides both index and Move, the same point
            // HasInBound picks when its Axis.z is 0.
            if (Points[i].x >= pointA.x && Points[i].x <= pointC.x && Points[i].y >= pointA.y && Points[i].y <= pointC.y)
            {
                Sorts.x = 1;
                Sorts.y = i;
                // TouchPos is widened to a Vector3 with z 0 and the difference is narrowed back
                // into a Vector2, so only x and y remain. Example: point (260, 100) and TouchPos
                // (200, 90) give Move (60, 10).
                Move = Points[i] - (Vector3)TouchPos;
            }
        }
        // MoveValue has no side effects, so both calls with the same arguments return the same
        // offset.
        pointMid = new Vector4(MoveValue(Move, Deviation).x, MoveValue(Move, Deviation).y, Sorts.x, Sorts.y);
        return pointMid;
    }
    /// <summary>
    /// Single-point form of the joystick test; w is always 0 because Sorts.y is never set.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3 Point, float deep, bool show, Camera Cameras, Vector2 TouchPos, float Deviation)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector2 Move = new Vector2();
        Vector4 pointMid = new Vector4();
        Vector2 Sorts = new Vector2();

        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }

        if (Point.x < pointA.x || Point.x > pointC.x || Point.y < pointA.y || Point.y > pointC.y)
        {
            Sorts.x = 0;
        }
        if (Point.x >= pointA.x && Point.x <= pointC.x && Point.y >= pointA.y && Point.y <= pointC.y)
        {
            Sorts.x = 1;
            // Move is only set when Point is inside, so an outside point yields a zero offset and
            // x, y of 0.
            Move = Point - (Vector3)TouchPos;
        }

        pointMid = new Vector4(MoveValue(Move, Deviation).x, MoveValue(Move, Deviation).y, Sorts.x, Sorts.y);
        return pointMid;
    }
    /// <summary>
    /// Camera-free joystick test over several points; the camera serves only the drawing, so the
    /// returned value matches the camera overload.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3[] Points, float deep, bool show, Vector2 TouchPos, float Deviation)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector2 Move = new Vector2();
        Vector4 pointMid = new Vector4();
        Vector2 Sorts = new Vector2();

        if (show)
        {
            Debug.DrawLine(pointA, pointB, Color.magenta);
            Debug.DrawLine(pointB, pointC, Color.magenta);
            Debug.DrawLine(pointC, pointD, Color.magenta);
            Debug.DrawLine(pointD, pointA, Color.magenta);
            Debug.DrawLine(pointA, pointC, Color.magenta);
            Debug.DrawLine(pointB, pointD, Color.magenta);
        }
        foreach (var Pos in Points)
        {
            if (Pos.x < pointA.x || Pos.x > pointC.x || Pos.y < pointA.y || Pos.y > pointC.y || Points.Length == 0)
            {
                Sorts.x = 0;
            }
        }
        for (int i = 0; i < Points.Length; i++)
        {
            if (Points[i].x >= pointA.x && Points[i].x <= pointC.x && Points[i].y >= pointA.y && Points[i].y <= pointC.y)
            {
                Sorts.x = 1;
                Sorts.y = i;
                Move = Points[i] - (Vector3)TouchPos;
            }
        }
        pointMid = new Vector4(MoveValue(Move, Deviation).x, MoveValue(Move, Deviation).y, Sorts.x, Sorts.y);
        return pointMid;
    }
    /// <summary>
    /// Camera-free single-point joystick test; w is always 0 here as well.
    /// </summary>
    public static Vector4 TouchBound(Rect Bound, Vector3 Point, float deep, bool show, Vector2 TouchPos, float Deviation)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);

        Vector2 Move = new Vector2();
        Vector4 pointMid = new Vector4();
        Vector2 Sorts = new Vector2();

        if (show)
        {
            Debug.DrawLine(pointA, pointB, Color.magenta);
            Debug.DrawLine(pointB, pointC, Color.magenta);
            Debug.DrawLine(pointC, pointD, Color.magenta);
            Debug.DrawLine(pointD, pointA, Color.magenta);
            Debug.DrawLine(pointA, pointC, Color.magenta);
            Debug.DrawLine(pointB, pointD, Color.magenta);
        }

        if (Point.x < pointA.x || Point.x > pointC.x || Point.y < pointA.y || Point.y > pointC.y)
        {
            Sorts.x = 0;
        }
        if (Point.x >= pointA.x && Point.x <= pointC.x && Point.y >= pointA.y && Point.y <= pointC.y)
        {
            Sorts.x = 1;
            Move = Point - (Vector3)TouchPos;
        }

        pointMid = new Vector4(MoveValue(Move, Deviation).x, MoveValue(Move, Deviation).y, Sorts.x, Sorts.y);
        return pointMid;
    }
    /// <summary>
    /// Turns an offset into a two-axis value in [-1, 1] with a dead zone: for a positive Deviation,
    /// a component strictly between -Deviation and Deviation gives 0, and beyond that the excess is
    /// scaled by 0.02 and clamped. The axes are swapped: offsets.x comes from MovePos.y and
    /// offsets.y from MovePos.x. Example with Deviation 20 and MovePos (80, -30): offsets.x = (-30
    /// + 20) * 0.02 = -0.2, offsets.y = (80 - 20) * 0.02 = 1.2 clamped to 1, giving (-0.2, 1).
    /// </summary>
    public static Vector2 MoveValue(Vector2 MovePos, float Deviation)
    {
        Vector2 offsets = new Vector2();
        if (MovePos.y >= Deviation)
        {
            // Subtracting Deviation makes the output start at 0 at the dead-zone edge rather than
            // jump; with the 0.02 factor, a value of 1 is reached 50 units past that edge.
            offsets.x = (MovePos.y - Deviation) * 0.02f;
        }
        if (MovePos.y <= -Deviation)
        {
            offsets.x = (MovePos.y + Deviation) * 0.02f;
        }
        if (MovePos.x >= Deviation)
        {
            offsets.y = (MovePos.x - Deviation) * 0.02f;
        }
        if (MovePos.x <= -Deviation)
        {
            offsets.y = (MovePos.x + Deviation) * 0.02f;
        }
        // Clamping caps each axis at plus or minus 1 however far the point moves.
        offsets.x = Mathf.Clamp(offsets.x, -1, 1);
        offsets.y = Mathf.Clamp(offsets.y, -1, 1);

        return offsets;
    }
    /// <summary>
    /// Returns the world-space centre of a screen rectangle at distance deep from the camera by
    /// converting corners A and C and averaging them; no hit test is done. Example: Bound (100, 50,
    /// 200, 80) converts screen points (100, 50) and (300, 130) and returns the midpoint of the two
    /// world points.
    /// </summary>
    public static Vector3 TouchBoundPos(Rect Bound, float deep, bool show, Camera Cameras)
    {
        Vector3 pointA = new Vector3(Bound.x, Bound.y, deep);
        Vector3 pointB = new Vector3(Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointC = new Vector3(Bound.width + Bound.x, Bound.height + Bound.y, deep);
        Vector3 pointD = new Vector3(Bound.width + Bound.x, Bound.y, deep);
        Vector3 pointMid = (Cameras.ScreenToWorldPoint(pointC) + Cameras.ScreenToWorldPoint(pointA)) * 0.5f;

        if (show)
        {
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointB), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointC), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointD), Cameras.ScreenToWorldPoint(pointA), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointA), Cameras.ScreenToWorldPoint(pointC), Color.magenta);
            Debug.DrawLine(Cameras.ScreenToWorldPoint(pointB), Cameras.ScreenToWorldPoint(pointD), Color.magenta);
        }
        return pointMid;
    }
    /// <summary>
    /// Converts a screen position to a world point deep units in front of the camera; pos.z is
    /// ignored and replaced by deep.
    /// </summary>
    public static Vector3 UIToScreen(Vector3 pos, Camera Cameras, float deep)
    {
        Vector3 result = Cameras.ScreenToWorldPoint(new Vector3(pos.x,pos.y ,deep ));
        return result;
    }
}
