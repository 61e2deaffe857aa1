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
        self = (((Component)this).transform as RectTransform);
        int num = 0;
        Vector2 pivot = self.pivot;
        float num2 = pivot.x = num;
        Vector2 pivot2 = self.pivot = pivot;
    }

    public virtual void Update()
    {
        sp1 = startPoint.position;
        ep1 = endPoint.position;
        if (sp1 != sp2 || ep1 != ep2)
        {
            ((Transform)self).position = startPoint.position;
            float num = Vector3.Distance(endPoint.anchoredPosition3D, ((Component)endPoint).transform.parent.InverseTransformPoint(startPoint.position));
            Vector2 sizeDelta = self.sizeDelta;
            float num2 = sizeDelta.x = num;
            Vector2 sizeDelta2 = self.sizeDelta = sizeDelta;
            float num3 = Thickness;
            Vector2 sizeDelta3 = self.sizeDelta;
            float num4 = sizeDelta3.y = num3;
            Vector2 sizeDelta4 = self.sizeDelta = sizeDelta3;
            line = endPoint.position - startPoint.position;
            if (line != Vector3.zero)
            {
                ((Transform)self).rotation = Quaternion.LookRotation(line) * new Quaternion(0f, 1f, 0f, -1f);
            }
        }
        sp2 = startPoint.position;
        ep2 = endPoint.position;
    }
}
