/*
 * Rotation handle. RePosition places a 10 by 10 square above the centre of the edited shape's box,
 * a quarter of the box height away, turned about that centre by the handle's own angle. Draw
 * paints that square, a circle centred on the shape's centre, and a dashed line joining the two.
 * Draw relies on the line length that RePosition stores, so RePosition must run first; until it
 * does, the length is 0.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraviZo
{
    public class CShapeRotationHandle : CShapeHandle
    {
        private double _lineLength = 0;   //表示从旋转轴到旋转手柄的距离

        public CShapeRotationHandle(CShape shape, string o) : base(shape, o)
        {
            FillColor = Color.Black;
        }

        private PointF RotatePoint(PointF offsetPt, double angle)
        {
            // Standard 2D rotation of an offset by an angle in degrees; for example, (0,-20) at 90
            // degrees gives about (20,0).
            double fAng = angle * Math.PI / 180.0;  //转换成弧度
            double sina = Math.Sin(fAng);
            double cosa = Math.Cos(fAng);
            float newx = (float)(offsetPt.X * cosa - offsetPt.Y * sina);
            float newy = (float)(offsetPt.Y * cosa + offsetPt.X * sina);
            return new PointF(newx, newy);
        }

        public override void RePosition(CShape e)
        {
            //中心点
            double centerX = (e.X2 + e.X1) / 2;
            double centerY = (e.Y2 + e.Y1) / 2;

            //旋转手柄的长度为外接矩形高度的四分之一
            _lineLength = (e.Y2 - e.Y1) / 4;

            PointF ptOffset = new PointF(0, (float)(-_lineLength));
            PointF ptNewLoc = RotatePoint(ptOffset, _angle);
            centerX += ptNewLoc.X;
            centerY += ptNewLoc.Y;

            //再将中心点定位到旋转手柄的左上角
            X1 = centerX - 5;
            Y1 = centerY - 5;
            X2 = X1 + 10;
            Y2 = Y1 + 10;
        }
        public override void Draw(Graphics g, CCoord coord)
        {
            double lX1 = X1;
            double lY1 = Y1;
            double lX2 = X2;
            double lY2 = Y2;

            //连线的中心

            PointF ptOffset = new PointF(0, (float)(_lineLength));
            // Adding the opposite offset to the square's top-left corner lands exactly 5 units up
            // and left of the shape centre, so the 10-unit circle drawn from there is centred on
            // it.
            PointF ptNewLoc = RotatePoint(ptOffset, _angle);

            double centerX = ptNewLoc.X + lX1;
            double centerY = ptNewLoc.Y + lY1;
            //计算出中心点之后，
            double lX3 = centerX + 10;
            double lY3 = centerY + 10;


            coord.PhyToView(ref lX1, ref lY1);
            coord.PhyToView(ref lX2, ref lY2);


            coord.PhyToView(ref centerX, ref centerY);
            coord.PhyToView(ref lX3, ref lY3);

            SolidBrush bs = new SolidBrush(FillColor);
            bs.Color = Transparency(Color.Black, 80);

            Pen p = new Pen(Color.Blue);
            p.Width = BorderWidth + 1.5f;

            g.FillRectangle(bs, new RectangleF((float)lX1, (float)lY1, (float)(lX2 - lX1), (float)(lY2 - lY1)));
            g.DrawRectangle(p, (float)lX1, (float)lY1, (float)(lX2 - lX1), (float)(lY2 - lY1));

            //画一个小虚线连到该表格的中间
            Pen pDotLine = new Pen(Color.Blue, 1.5f);
            pDotLine.Color = Transparency(Color.Blue, 80);
            pDotLine.DashStyle = DashStyle.Dash;

            g.FillEllipse(bs, (float)centerX, (float)centerY, (float)(lX3 - centerX), (float)(lY3 - centerY));
            g.DrawEllipse(p, (float)centerX, (float)centerY, (float)(lX3 - centerX), (float)(lY3 - centerY));

            g.DrawLine(pDotLine, (float)(centerX + lX3) / 2, (float)(centerY + lY3) / 2,
                        (float)(lX1 + lX2) / 2, (float)(lY1 + lY2) / 2);

            pDotLine.Dispose();
            bs.Dispose();
            p.Dispose();
        }
    }

}
