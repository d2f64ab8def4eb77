/*
 * Arranges child RectTransforms in a grid, doing all the work in CalculateLayoutInputHorizontal;
 * the other three layout overrides are empty. It first picks rows and columns from the child count
 * and fitType. When fitX or fitY is set, it then derives a cell size that fills the parent after
 * padding and spacing. Finally it places each child by its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexibleGridLayout : LayoutGroup
{
	public enum FitType
	{
		Uniform,
		Width,
		Height,
		FixedRows,
		FixedColumns
	}

	public FitType fitType;

	public int rows;
	public int columns;
	public Vector2 cellSize;
	public Vector2 spacing;

	public bool fitX;
	public bool fitY;

	public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();

        if(fitType == FitType.Width || fitType == FitType.Height || fitType == FitType.Uniform)
        {
	        // Uniform, Width and Height start from a square grid: 10 children give a square root
	        // of 3.16, so 4 rows and 4 columns. Width then recomputes rows, and Height recomputes
	        // columns.
	        float squareRoot = Mathf.Sqrt(transform.childCount);
	        rows = Mathf.CeilToInt(squareRoot);
	        columns = Mathf.CeilToInt(squareRoot);
        }

        if(fitType == FitType.Width || fitType == FitType.FixedColumns)
        {
	        // Columns stay as set; for example, 10 children in 3 columns need 4 rows.
	        rows = Mathf.CeilToInt(transform.childCount / (float)columns);
        }

        if(fitType == FitType.Height || fitType == FitType.FixedRows)
        {
	        columns = Mathf.CeilToInt(transform.childCount / (float)rows);
        }

        float parentWidth = rectTransform.rect.width;
        float parentHeight = rectTransform.rect.height;

        // Cell width is the parent width split per column, less its share of the gaps between
        // columns and of the padding; e.g. width 400, 4 columns, spacing 10, padding 0 gives 100 - 7.5 = 92.5.
        float cellWidth = (parentWidth / columns) - ((spacing.x / columns) * (columns - 1)) - (padding.left / (float)columns) - (padding.right / (float)columns);
        float cellHeight = (parentHeight / rows) - ((spacing.y / rows) * (rows - 1)) - (padding.top / (float)rows) - (padding.bottom / (float)rows);

        cellSize.x = fitX ? cellWidth : cellSize.x;
        cellSize.y = fitY ? cellHeight : cellSize.y;

        int rowCount = 0;
        int columnCount = 0;

        // Children fill row by row: with 4 columns, index 5 lands in row 1, column 1.
        for(int i=0; i<rectChildren.Count; i++)
        {
	        rowCount = i / columns;
	        columnCount = i % columns;

	        var item = rectChildren[i];

            // Offsets run from the top-left padding; axis 0 of SetChildAlongAxis is horizontal and
            // axis 1 is vertical.
            var xPos = (cellSize.x * columnCount) + (spacing.x * columnCount) + padding.left;
            var yPos = (cellSize.y * rowCount) + (spacing.y * rowCount) + padding.top;

            SetChildAlongAxis(item, 0, xPos, cellSize.x);
            SetChildAlongAxis(item, 1, yPos, cellSize.y);
        }
    }

    public override void CalculateLayoutInputVertical()
    {
    }

    public override void SetLayoutHorizontal()
    {
    }

    public override void SetLayoutVertical()
    {
    }
}
