/*
 * Stretches a GridLayoutGroup's cells to fill this rect along one axis. Nothing in the class calls
 * Set by itself, so it runs from the context menu or from a caller.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_GridFitScreen : MonoBehaviour
{
    GridLayoutGroup gridLayoutGroup;
    RectTransform self;
    public RectTransform.Axis FitMode;

	[ContextMenu("Set")]
    public void Set()
    {
        gridLayoutGroup=GetComponent(typeof (GridLayoutGroup)) as GridLayoutGroup;
        self=transform as RectTransform;
        switch (FitMode)
        {
            case RectTransform.Axis.Horizontal:
                var widthCell = gridLayoutGroup.cellSize;
                // Only the chosen axis changes: for an 800-wide rect, cells of 100 by 100 become
                // 800 by 100.
                widthCell.x = self.rect.width;
                gridLayoutGroup.cellSize = widthCell;
                break;
            case RectTransform.Axis.Vertical:
                var heightCell = gridLayoutGroup.cellSize;
                heightCell.y = self.rect.height;
                gridLayoutGroup.cellSize = heightCell;
                break;
        }
    }
}
