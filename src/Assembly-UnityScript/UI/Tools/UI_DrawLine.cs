/*
 * Stretches and rotates this RectTransform into a line of width Thickness between two other
 * RectTransforms. Start moves the pivot to the left edge so the rect extends from its start point.
 * Update recomputes position, length and rotation only when either endpoint has moved since the
 * last frame.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/UI/Tools/UI_DrawLine")]
public class UI_DrawLine : MonoBehaviour
{
    public RectTransform startPoint;

    public RectTransform endPoint;

    public float Thickness;

    private Vector3 line;

    private RectTransform self;

    private Vector3 sp1;

    private Vector3 sp2;

    private Vector3 ep1;

    private Vector3 ep2;

    public UI_DrawLine()
    {
        Thickness = 2f;
    }

    public virtual void Start()
    {
        self = transform as RectTransform;
        Vector2 pivot = self.pivot;
        // With pivot x at 0, placing the rect at startPoint puts its left edge on the start.
        pivot.x = 0;
        self.pivot = pivot;
    }

    public virtual void Update()
    {
        sp1 = startPoint.position;
        ep1 = endPoint.position;
        // sp2 and ep2 hold last frame's positions. Both start at zero, so the first frame
        // recalculates unless both points are at the origin.
        if (sp1 != sp2 || ep1 != ep2)
        {
            self.position = startPoint.position;
            // Length is measured in endPoint's parent space, between its anchored position and the
            // start point converted into that space.
            float length = Vector3.Distance(endPoint.anchoredPosition3D, endPoint.transform.parent.InverseTransformPoint(startPoint.position));
            Vector2 sizeDelta = self.sizeDelta;
            sizeDelta.x = length;
            sizeDelta.y = Thickness;
            self.sizeDelta = sizeDelta;
            line = endPoint.position - startPoint.position;
            // LookRotation needs a non-zero direction, so when the two points coincide the
            // previous rotation is kept.
            if (line != Vector3.zero)
            {
                self.rotation = Quaternion.LookRotation(line) * new Quaternion(0f, 1f, 0f, -1f);
            }
        }
        sp2 = startPoint.position;
        ep2 = endPoint.position;
    }
}
