/*
 * Text shape. Set stores the anchor, text, font size and angle, then syncs the companion
 * CTextHandle, whose box serves all hit tests. Each Draw measures the text at the current scale
 * and writes the measured bottom-right corner back into the handle in physical units. It then
 * draws the handle while selected and editable, draws the text rotated about its centre, and
 * restores the graphics state. Hit tests therefore see the text's real extent only after a Draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraviZo
{
    public class CText : CShape
    {
        private double _x;
        private double _y;
        private String _text;

        public Font CharFont = new Font("Arial", 15, FontStyle.Bold);
        private int FontSize = 50;
        private CTextHandle TextHandle = null;

        public CText()
        {
            ShapeType = SHAPE_TYPE.Text;
            // The handle copies this shape's box as it is at construction; Set and Draw update it
            // later.
            TextHandle = new CTextHandle(this);
        }

        //设置文本的点位
        public void Set(double ptX, double ptY, String strText, int nFontSize = 50, double dbAngle = 0)
        {
            _x = ptX;
            _y = ptY;
            _text = strText;
            FontSize = nFontSize;
            _angle = dbAngle;

            X1 = _x;
            Y1 = _y;
            TextHandle.SetObj(this);
        }
        public override void Draw(Graphics g, CCoord coord)
        {
            GraphicsState gs = g.Save();

            double scale = coord.ScaleX();
            // Only the family and style of CharFont are used. The size comes from FontSize divided
            // by the X scale, so 50 at scale 2 gives 25.
            Font f = new Font(CharFont.FontFamily, (float)(FontSize / scale), CharFont.Style);
            SizeF size = g.MeasureString(_text, f);

            //绘制文本的位置
            double x = _x;
            double y = _y;
            coord.PhyToView(ref x, ref y);

            //计算逻辑坐标
            double X3 = x + size.Width;
            // The corner is taken in view units with 5 trimmed from the height, then converted
            // back so it matches the handle's physical X1 and Y1.
            double Y3 = y + size.Height - 5;
            coord.ViewToPhy(ref X3, ref Y3);

            TextHandle.X2 = X3;
            TextHandle.Y2 = Y3;

            Pen p = new Pen(BorderColor, BorderWidth);
            p.DashStyle = BorderStyle;
            if (Selected())
            {
                //通过改变颜色来指示该元素被选中
                p.Color = Color.Red;
                p.Color = Transparency(p.Color, 120);
                p.Width += 1;

                // The handle is drawn before the rotation transform is applied, so its box stays
                // axis aligned even when the text is rotated.
                if (EditEnable())
                    TextHandle.Draw(g, coord);      //显示编辑手柄
            }
            //旋转基准点
            Matrix m = g.Transform;
            PointF ps = new PointF((float)(x + size.Width / 2), (float)(y + size.Height / 2));

            //基于基准点，旋转后连接前面的矩阵
            m.RotateAt((float)_angle, ps, MatrixOrder.Append);
            g.Transform = m; //这样就会导致全局的变化，所以画完之后要回滚

            //字符串的排布方式
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Near;


            g.DrawString(_text, f, new SolidBrush(p.Color), (float)x, (float)y, stringFormat);
            p.Dispose();
            f.Dispose();

            g.Restore(gs);
        }

        //移动多少个点
        public override void Move(double dx, double dy)
        {
            base.Move(dx, dy);
            _x += dx;
            _y += dy;

            TextHandle.Move(dx, dy);

        }

        public override bool Contains(double ptX, double ptY)
        {
            return TextHandle.Contains(ptX, ptY);
        }

        public override string IsOver(double ptX, double ptY)
        {
            return TextHandle.IsOver(ptX, ptY);
        }


    }

}
