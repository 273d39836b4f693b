/*
 * Edit overlay for a straight line. It puts resize handles on the two end corners of the box
 * copied from the line and draws the line itself dashed. For hit tests it checks the handles first
 * and then measures the point's distance to the line.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    public class CLine2DHandle : CShapeHandleList
    {
        public CLine2DHandle(CShape parent) : base(parent)
        {
            Setup();
        }
        private void Setup()
        {
            handles.Add(new CShapeRedimHandle(this, "NW"));
            handles.Add(new CShapeRedimHandle(this, "SE"));
        }
        public override void Draw(Graphics g, CCoord coord)
        {
            base.Draw(g, coord);//调用基类的方法，以绘制手柄
            //再绘制矩形边框
            Pen p = new Pen(Color.Blue, 1.5f);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            double X1 = this.X1;
            double X2 = this.X2;
            double Y1 = this.Y1;
            double Y2 = this.Y2;
            coord.PhyToView(ref X1, ref Y1);
            coord.PhyToView(ref X2, ref Y2);

            g.DrawLine(p, (float)X1, (float)Y1, (float)X2, (float)Y2);
            p.Dispose();
        }
        public override string IsOver(double ptX, double ptY)
        {
            //首先如果判断每个手柄，如果手柄大于0则返回
            foreach (CShapeHandle handle in handles)
            {
                String sOver = handle.IsOver(ptX, ptY);
                if ("" != sOver)
                    return sOver;
            }
            //再简单地判断点是否在直线上
            double A = Y2 - Y1;
            double B = X1 - X2;
            double C = X2 * Y1 - X1 * Y2;
            double dist = Math.Abs((A * ptX + B * ptY + C) / Math.Sqrt(A * A + B * B));
            if (dist < 10)
                return "C";     //如果是在直线上面则说明是C(整体)
            else
                return "NO";    //否则说明都不是！
        }
    }

}
