/*
 * Models a circle for the drawing canvas as a center and radius, and mirrors them into the base
 * shape's X1, Y1, X2, Y2 so the first point is the center and the second lies on the circle, one
 * radius away. Every Set overload, Move and Redim rewrites that pair and then passes the shape to
 * a CCircle2DHandle, which reads the same two points to hit-test and to draw its dashed outline.
 * Draw converts the circle to view coordinates through CCoord, while hit-testing and moving work
 * in the shape's own coordinates.
 */
using System.Drawing;

namespace BraviZo
{
    public class CCircle2D : CShape
    {
        private double _centerX;
        private double _centerY;
        private double _radius;
        /// <summary>
        /// Handle list tied to this circle; it is handed the shape again through SetObj after each
        /// change to the geometry.
        /// </summary>
        CCircle2DHandle CircleHandle = null;
        public CCircle2D()
        {
            ShapeType = SHAPE_TYPE.Circle;
            CircleHandle = new CCircle2DHandle(this);
        }
        public double CenterX()
        {
            return _centerX;
        }
        public double CenterY()
        {
            return _centerY;
        }
        public double Radius()
        {
            return _radius;
        }

        /// <summary>
        /// Stores the circle and derives the second base point by adding r/√2 to both center
        /// coordinates, which puts it on the circle at 45 degrees; e.g. radius 10 gives offsets of
        /// about 7.071 each, and the distance back to the center is √(2 × 50) = 10, the value Redim
        /// later reads back.
        /// </summary>
        public void Set(double centerX, double centerY, double circleRadius)
        {
            _centerX = centerX;
            _centerY = centerY;
            _radius = circleRadius;

            X1 = _centerX;
            Y1 = _centerY;
            X2 = _centerX + System.Math.Sqrt((_radius * _radius) / 2);
            Y2 = _centerY + System.Math.Sqrt((_radius * _radius) / 2);
            CircleHandle.SetObj(this);
        }

        /// <summary>
        /// Same derivation as the coordinate overload, with the center read from the point.
        /// </summary>
        public void Set(CPoint2D circleCenter, double circleRadius)
        {
            _centerX = circleCenter.X();
            _centerY = circleCenter.Y();
            _radius = circleRadius;
            X1 = _centerX;
            Y1 = _centerY;
            X2 = _centerX + System.Math.Sqrt((_radius * _radius) / 2);
            Y2 = _centerY + System.Math.Sqrt((_radius * _radius) / 2);
            CircleHandle.SetObj(this);
        }

        /// <summary>
        /// Copies another circle's center and radius and rebuilds the base points from them; this
        /// circle keeps and refreshes its own handle list.
        /// </summary>
        public void Set(CCircle2D circle)
        {
            _centerX = circle._centerX;
            _centerY = circle._centerY;
            _radius = circle._radius;
            X1 = _centerX;
            Y1 = _centerY;
            X2 = _centerX + System.Math.Sqrt((_radius * _radius) / 2);
            Y2 = _centerY + System.Math.Sqrt((_radius * _radius) / 2);
            CircleHandle.SetObj(this);
        }

        /// <summary>
        /// The rectangle gets the circle's center, a width and height of twice the radius and angle
        /// 0, the same center-based form the display control uses when it builds rectangles from a
        /// drag.
        /// </summary>
        public override CRectangle2D GetBoundingRect()
        {
            CRectangle2D rect = new CRectangle2D();
            rect.Set(_centerX, _centerY, _radius * 2, _radius * 2, 0);
            return rect;
        }
        /// <summary>
        /// Converts the top-left of the bounding box and the center to view space and takes their
        /// horizontal gap as the on-screen radius, so only the x scale sets the size and the drawn
        /// ellipse is always round even if the two axis scales differ.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, CCoord coord)
        {
            double X1_ = _centerX - _radius;
            double Y1_ = _centerY - _radius;
            double X2_ = _centerX;
            double Y2_ = _centerY;
            coord.PhyToView(ref X1_, ref Y1_);
            coord.PhyToView(ref X2_, ref Y2_);

            System.Drawing.Pen pen = new System.Drawing.Pen(BorderColor, BorderWidth);
            pen.DashStyle = BorderStyle;
            // A selected circle is drawn red, passed through Transparency with 120, one unit
            // wider, and its resize handle is drawn only when editing is enabled.
            if (Selected())
            {
                pen.Color = System.Drawing.Color.Red;
                pen.Color = Transparency(pen.Color, 120);
                pen.Width = pen.Width + 1;
                if (EditEnable())
                {
                    CircleHandle.Draw(g, coord);
                }
            }
            double radius = X2_ - X1_;
            g.DrawEllipse(pen, (float)X1_, (float)Y1_, (float)(radius + radius), (float)(radius + radius));
            pen.Dispose();
        }
        /// <summary>
        /// Euclidean distance test; a point exactly on the edge counts as inside.
        /// </summary>
        public override bool Contains(double ptX, double ptY)
        {
            double dbDistance;
            dbDistance = System.Math.Sqrt((ptX - _centerX) * (ptX - _centerX) + (ptY - _centerY) * (ptY - _centerY));

            return (dbDistance <= _radius);
        }
        /// <summary>
        /// The center fields are shifted by the same delta as the base call, and the handle list is
        /// refreshed afterwards from the updated shape.
        /// </summary>
        public override void Move(double dx, double dy)
        {
            base.Move(dx, dy);
            _centerX += dx;
            _centerY += dy;
            CircleHandle.SetObj(this);
        }

        public override string IsOver(double ptX, double ptY)
        {
            return CircleHandle.IsOver(ptX, ptY);
        }

        /// <summary>
        /// Center and radius are read back from X1, Y1, X2, Y2 only after both Redim calls, so
        /// whatever those calls leave in the base points becomes the new circle.
        /// </summary>
        public override void Redim(double dx, double dy, string option)
        {
            base.Redim(dx, dy, option);
            CircleHandle.Redim(dx, dy, option);

            _centerX = X1;
            _centerY = Y1;
            _radius = System.Math.Sqrt((X2 - X1) * (X2 - X1) + (Y2 - Y1) * (Y2 - Y1));
        }
    }
    /// <summary>
    /// Handle list for a circle: one resize handle tagged SE, plus a hit-test and a dashed outline
    /// built from the list's own X1, Y1 as center and X2, Y2 as a point on the circle.
    /// </summary>
    public class CCircle2DHandle : CShapeHandleList
    {
        public CCircle2DHandle(CShape parent) : base(parent)
        {
            Setup();
        }
        private void Setup()
        {
            handles.Add(new CShapeRedimHandle(this, "SE"));
        }
        /// <summary>
        /// Handles are tested first, so a hit on the SE handle returns its tag before the body is
        /// checked; a handle signals a miss with an empty string. Otherwise the answer is C inside
        /// or on the circle and NO outside.
        /// </summary>
        public override string IsOver(double ptX, double ptY)
        {
            double dbCenterX;
            double dbCenterY;
            double dbRadius;
            double dbDistance;
            foreach (CShapeHandle h in handles)
            {
                string ret = h.IsOver(ptX, ptY);
                if ("" != ret) return ret;
            }
            dbCenterX = X1;
            dbCenterY = Y1;
            dbRadius = System.Math.Sqrt((X2 - X1) * (X2 - X1) + (Y2 - Y1) * (Y2 - Y1));
            dbDistance = System.Math.Sqrt((ptX - dbCenterX) * (ptX - dbCenterX) + (ptY - dbCenterY) * (ptY - dbCenterY));

            if (dbDistance <= dbRadius) return "C";
            return "NO";
        }
        /// <summary>
        /// Both points are converted to view space before the radius is measured, so unlike the
        /// shape's own Draw this radius depends on both axis scales.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, CCoord coord)
        {
            base.Draw(g, coord);
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Blue, 1.5f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            double centerX = X1;
            double centerY = Y1;
            double dbx = X2;
            double dby = Y2;
            coord.PhyToView(ref centerX, ref centerY);
            coord.PhyToView(ref dbx, ref dby);
            double radius = System.Math.Sqrt((dbx - centerX) * (dbx - centerX) + (dby - centerY) * (dby - centerY));
            g.DrawEllipse(pen, (float)(centerX - radius), (float)(centerY - radius), (float)(radius + radius), (float)(radius + radius));
            pen.Dispose();
        }
    }
}
