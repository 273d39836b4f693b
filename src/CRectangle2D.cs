/*
 * Describes a rectangle by its center, width, height and the inherited angle, and derives the
 * inherited X1/Y1/X2/Y2 box from them. Both Set overloads compute the box and then refresh the
 * handle list. Redim goes the other way: the base and the handle list change the box, then the
 * center and size are recomputed from it. Draw builds the axis-aligned rectangle in view space and
 * rotates it about its center by the angle before stroking it.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    public class CRectangle2D : CShape
    {
        private double _centerX;
        private double _centerY;
        private double _width;
        private double _height;

        /// <summary>
        /// Created once in the constructor so that the other methods can use it without a null
        /// check.
        /// </summary>
        private CRectangle2DHandle RectHandle = null; //始终创建，以备显示时使用，而不需要再判断

        public CRectangle2D()
        {
            ShapeType = SHAPE_TYPE.Rectangle;
            RectHandle = new CRectangle2DHandle(this);
        }

        public double CenterX()
        {
            return _centerX;
        }
        public double CenterY()
        {
            return _centerY;
        }
        public double Width()
        {
            return _width;
        }
        public double Height()
        {
            return _height;
        }

        public void Set(CRectangle2D rect)
        {
            // Copies geometry and angle only from the other rectangle; colors, style and name stay
            // as they were.
            _centerX = rect._centerX;
            _centerY = rect._centerY;
            _width = rect._width;
            _height = rect._height;
            _angle = rect._angle;

            //根据起始点坐标，赋值给外接矩形
            X1 = _centerX - _width / 2;
            Y1 = _centerY - _height / 2;
            X2 = _centerX + _width / 2;
            Y2 = _centerY + _height / 2;
            RectHandle.SetObj(this);
        }
        public void Set(double centerX, double centerY, double rectWidth, double rectHeight, double rectAngle = 0)
        {
            _centerX = centerX;
            _centerY = centerY;
            _width = rectWidth;
            _height = rectHeight;
            _angle = rectAngle;

            //根据起始点坐标，赋值给外接矩形
            X1 = _centerX - _width / 2;
            Y1 = _centerY - _height / 2;
            X2 = _centerX + _width / 2;
            Y2 = _centerY + _height / 2;
            // Runs last, because SetObj copies the box just computed into the handle list.
            RectHandle.SetObj(this);
        }

        // 根据位置关系，判定图形是否被选中
        public override bool Contains(double ptX, double ptY)
        {
            // Test for intersection
            System.Drawing.RectangleF rect;
            // Tests the unrotated rectangle in the same coordinates as the point; a RectangleF
            // includes its left and top edges but not its right and bottom edges.
            rect = new System.Drawing.RectangleF();
            rect.X = (float)(_centerX - _width / 2);
            rect.Y = (float)(_centerY - _height / 2);
            rect.Width = (float)_width;
            rect.Height = (float)_height;

            return rect.Contains((float)ptX, (float)ptY);
        }


        public override void Draw(Graphics g, CCoord coord)
        {
            // These locals hide the inherited box fields and hold the view-space corners of the
            // unrotated rectangle.
            double X1 = _centerX - _width / 2;
            double Y1 = _centerY - _height / 2;
            double X2 = _centerX + _width / 2;
            double Y2 = _centerY + _height / 2;

            coord.PhyToView(ref X1, ref Y1);
            coord.PhyToView(ref X2, ref Y2);

            Pen p = new Pen(BorderColor, BorderWidth);
            p.DashStyle = BorderStyle;
            if (Selected())
            {
                //通过改变颜色来指示该元素被选中
                p.Color = Color.Red;
                p.Color = Transparency(p.Color, 120);
                p.Width += 1;

                // Handles are painted before the outline, so the outline lies on top of them.
                if (EditEnable())
                    RectHandle.Draw(g, coord);      //显示编辑手柄
            }

            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
            gPath.AddRectangle(new System.Drawing.RectangleF((float)X1, (float)Y1, (float)(X2 - X1), (float)(Y2 - Y1)));
            System.Drawing.Drawing2D.Matrix mx = new System.Drawing.Drawing2D.Matrix();
            // RotateAt takes degrees and turns the path about the view-space center, so the
            // outline turns in place.
            mx.RotateAt((float)_angle, new System.Drawing.PointF((float)((X2 + X1) / 2), (float)((Y2 + Y1) / 2)));
            gPath.Transform(mx);

            //进行绘制
            g.DrawPath(p, gPath);

            gPath.Dispose();
            p.Dispose();
        }

        //移动多少个点
        public override void Move(double dx, double dy)
        {
            base.Move(dx, dy);  //Rect
            _centerX += dx;
            _centerY += dy;

            RectHandle.Move(dx, dy);
        }

        public override string IsOver(double ptX, double ptY)
        {
            return RectHandle.IsOver(ptX, ptY);
        }

        // dx, dy -- 点对应的变化
        public override void Redim(double dx, double dy, string option)
        {
            base.Redim(dx, dy, option);
            RectHandle.Redim(dx, dy, option);
            // After the box moves from 40..60 to 40..70 on X, the center becomes 55 and the width
            // 30.
            _centerX = (X1 + X2) / 2.0;
            _centerY = (Y1 + Y2) / 2.0;
            _width = X2 - X1;
            _height = Y2 - Y1;
        }

        //根据鼠标轨迹来计算出角度
        public override void Rotate(double ptX, double ptY)
        {
            // The angle is taken after base.Rotate and passed to the handles before they rotate,
            // so they see the current value.
            base.Rotate(ptX, ptY);
            RectHandle.SetAngle(_angle);
            RectHandle.Rotate(ptX, ptY);
        }
    }

}
