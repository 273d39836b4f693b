/*
 * Builds the edit overlay for a rectangle: eight resize handles named by compass point and one
 * rotation handle named "ROT". Each handle copies the rectangle's box and style when it is
 * created. SetAngle passes a new angle on to every handle, and Draw paints the handles through the
 * base class, then outlines the stored box in a dashed blue line.
 */
using System.Drawing;

namespace BraviZo
{
    public class CRectangle2DHandle : CShapeHandleList
    {
        public CRectangle2DHandle(CShape parent) : base(parent)
        {
            Setup();
        }
        private void Setup()
        {
            // The option strings are the values IsOver returns and the keys that RePosition
            // switches on.
            handles.Add(new CShapeRedimHandle(this, "NW"));
            handles.Add(new CShapeRedimHandle(this, "SE"));
            handles.Add(new CShapeRedimHandle(this, "N"));
            handles.Add(new CShapeRotationHandle(this, "ROT"));
            handles.Add(new CShapeRedimHandle(this, "NE"));
            handles.Add(new CShapeRedimHandle(this, "E"));
            handles.Add(new CShapeRedimHandle(this, "S"));
            handles.Add(new CShapeRedimHandle(this, "SW"));
            handles.Add(new CShapeRedimHandle(this, "W"));
        }

        //角度重新改变
        public override void SetAngle(double angle)
        {
            base.SetAngle(angle);
            // Each handle gets the same angle so that they all turn together with the rectangle.
            foreach (CShapeHandle handle in handles)
            {
                handle.SetAngle(angle);
            }
        }

        public override void Draw(Graphics g, CCoord coord)
        {
            base.Draw(g, coord);//调用基类的方法，以绘制手柄
            //再绘制矩形边框
            Pen p = new Pen(Color.Blue, 1.5f);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // The locals hide the fields, so this. reads the stored box before it is mapped to
            // view space.
            double X1 = this.X1;
            double Y1 = this.Y1;
            double X2 = this.X2;
            double Y2 = this.Y2;
            coord.PhyToView(ref X1, ref Y1);
            coord.PhyToView(ref X2, ref Y2);

            // Outlines the box without rotation, so it can differ from a rotated rectangle's drawn
            // outline.
            g.DrawRectangle(p, (float)X1, (float)Y1, (float)(X2 - X1), (float)(Y2 - Y1));
            p.Dispose();
        }
    }

}
