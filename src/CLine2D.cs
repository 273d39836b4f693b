/*
 * Keeps a line segment's two endpoints and copies them into the inherited X1/Y1/X2/Y2 box that
 * handles and hit tests read. A handle list built in the constructor is refreshed by Set, shifted
 * by Move and adjusted by Redim, so the endpoints, the box and the handles stay in step. Draw maps
 * the endpoints to view space and paints the line after any edit handles.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    public class CLine2D : CShape
    {
        private double _startX;
        private double _startY;
        private double _endX;
        private double _endY;

        /// <summary>
        /// Created once in the constructor so that Draw, IsOver, Move and Redim can use it without
        /// a null check.
        /// </summary>
        private CLine2DHandle LineHandle = null; //始终创建，以备显示时使用，而不需要再判断

        public CLine2D()
        {
            ShapeType = SHAPE_TYPE.LineSegment;
            LineHandle = new CLine2DHandle(this);
        }

        public double StartX()
        {
            return _startX;
        }
        public double StartY()
        {
            return _startY;
        }
        public double EndX()
        {
            return _endX;
        }
        public double EndY()
        {
            return _endY;
        }
        public void Set(double ptX1, double ptY1, double ptX2, double ptY2)
        {
            _startX = ptX1;
            _startY = ptY1;
            _endX = ptX2;
            _endY = ptY2;

            //根据起始点坐标，赋值给外接矩形
            X1 = _startX;
            Y1 = _startY;
            X2 = _endX;
            Y2 = _endY;

            // Runs after the box is set, because SetObj copies X1..Y2 from this line into the
            // handle list.
            LineHandle.SetObj(this);
        }
        public override void Draw(Graphics g, CCoord coord)
        {

            double startX = _startX;
            double startY = _startY;
            double endX = _endX;
            double endY = _endY;

            coord.PhyToView(ref startX, ref startY);
            coord.PhyToView(ref endX, ref endY);

            Pen p = new Pen(BorderColor, BorderWidth);
            p.DashStyle = BorderStyle;
            // A selected line gets a red pen passed through Transparency with 120, one unit wider;
            // handles appear only when editing is also enabled.
            if (Selected())
            {
                //通过改变颜色来指示该元素被选中
                p.Color = Color.Red;
                p.Color = Transparency(p.Color, 120);
                p.Width += 1;

                if (EditEnable())
                {
                    //显示编辑手柄
                    LineHandle.Draw(g, coord);
                }
            }
            g.DrawLine(p, (float)startX, (float)startY, (float)endX, (float)endY);
            p.Dispose();
        }

        //移动多少个点
        public override void Move(double dx, double dy)
        {
            base.Move(dx, dy);  //Rect
            _startX += dx;
            _startY += dy;
            _endX += dx;
            _endY += dy;

            LineHandle.Move(dx, dy);
        }

        //提供检测点击是否在图元上面的机制，该机制可以检测点在，边界上面，也可以根据需要反向检测是否点在图元内部。
        public override bool Contains(double ptX, double ptY)
        {
            //再简单地判断点是否在直线上
            double A = _endY - _startY;
            double B = _startX - _endX;
            double C = _endX * _startY - _startX * _endY;

            // Distance is to the infinite line, so (100,3) also matches; coincident endpoints make
            // the divisor zero, and the NaN comparison returns false.
            double dist = Math.Abs((A * ptX + B * ptY + C) / Math.Sqrt(A * A + B * B));
            return (dist < 10); //点到直线的距离，小于10个像素，则判定在线上
        }

        public override string IsOver(double ptX, double ptY)
        {
            return LineHandle.IsOver(ptX, ptY);
        }

        // dx, dy -- 点对应的变化
        public override void Redim(double dx, double dy, string option)
        {
            base.Redim(dx, dy, option);
            LineHandle.Redim(dx, dy, option);
            //将矩形的坐标赋值给直线的两个点
            _startX = X1;
            _startY = Y1;
            _endX = X2;
            _endY = Y2;
        }

    }

}
