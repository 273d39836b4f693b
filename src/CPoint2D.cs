/*
 * A single point shape that keeps its own coordinates in _x and _y and copies them into the
 * inherited X1 and Y1 on every Set. It hit-tests with a small square around the point and draws a
 * tiny circle, which turns red and half transparent while selected.
 */
using System;

namespace BraviZo
{
    public class CPoint2D : CShape
    {
        private double _x;
        private double _y;

        public CPoint2D()
        {
            ShapeType = SHAPE_TYPE.Point;
        }

        public double X()
        {
            return _x;
        }
        public double Y()
        {
            return _y;
        }
        public void Set(double ptX, double ptY)
        {
            _x = ptX;
            _y = ptY;

            X1 = _x;
            Y1 = _y;
        }
        public void Set(CPoint2D pt)
        {
            _x = pt._x;
            _y = pt._y;

            X1 = _x;
            Y1 = _y;
        }
        public override bool Contains(double ptX, double ptY)
        {
            System.Drawing.Rectangle rect;
            rect = new System.Drawing.Rectangle();
            // The square is 10 units wide, centred on the truncated point.
            // System.Drawing.Rectangle includes its left and top edges but not its right and
            // bottom ones, so for a point at (20,30) the truncated x must be 15..24 and y 25..34.
            rect.X = (int)(_x - 5);
            rect.Y = (int)(_y - 5);
            rect.Width = 10;
            rect.Height = 10;

            return rect.Contains((int)ptX, (int)ptY);
        }

        public override string IsOver(double ptX, double ptY)
        {
            if (Contains(ptX, ptY))
                return "C";
            else
                return "NO";
        }
        public override void Draw(System.Drawing.Graphics g, CCoord coord)
        {
            #region "draw code"

            double pX = _x;
            double pY = _y;
            coord.PhyToView(ref pX, ref pY);
            System.Drawing.Pen pPen = new System.Drawing.Pen(this.BorderColor, this.BorderWidth);
            pPen.DashStyle = this.BorderStyle;
            if (Selected())
            {
                //通过改变颜色来指示该元素被选中
                pPen.Color = System.Drawing.Color.Red;
                pPen.Color = Transparency(pPen.Color, 120);
                pPen.Width += 1;

            }
            g.DrawEllipse(pPen, (float)(pX - 1), (float)(pY - 1), 2, 2);
            pPen.Dispose();
            #endregion
        }

        public override void Move(double dx, double dy)
        {
            // The base call shifts only the box fields; _x and _y need the same shift because
            // Contains and Draw read only them.
            base.Move(dx, dy);

            _x += dx;
            _y += dy;
        }

    }
}
