/*
 * A resize handle drawn as a translucent black square with a blue border. RePosition places it as
 * a 10 by 10 box centered on one corner or edge midpoint of a shape's box, chosen by its option
 * string. The same box is used by Draw and by IsOver.
 */
using System.Drawing;

namespace BraviZo
{
    public class CShapeRedimHandle : CShapeHandle
    {
        public CShapeRedimHandle(CShape shape, string o) : base(shape, o)
        {
            // This color is overwritten in Draw, where the brush takes Transparency(Color.Black,
            // 80).
            FillColor = Color.Black;
        }

        //此方法绘制选择点
        public override void Draw(Graphics g, CCoord coord)
        {
            double lX1 = X1;
            double lY1 = Y1;
            double lX2 = X2;
            double lY2 = Y2;

            coord.PhyToView(ref lX1, ref lY1);
            coord.PhyToView(ref lX2, ref lY2);

            SolidBrush bs = new SolidBrush(FillColor);
            bs.Color = Transparency(Color.Black, 80);
            Pen p = new Pen(Color.Blue);
            // BorderWidth was copied from the parent by SetObj, so a parent border of 2 gives a
            // 3.5-wide outline.
            p.Width = BorderWidth + 1.5f;
            g.FillRectangle(bs, new RectangleF((float)lX1, (float)lY1, (float)(lX2 - lX1), (float)(lY2 - lY1)));
            g.DrawRectangle(p, (float)lX1, (float)lY1, (float)(lX2 - lX1), (float)(lY2 - lY1));
            bs.Dispose();
            p.Dispose();
        }

        //根据外接矩形的角度，来确定手柄的位置
        public override void RePosition(CShape e)
        {
            // The minus 5 centers the 10-unit box on the anchor; for a parent box (0,0)-(100,50),
            // "N" gives (45,-5)-(55,5) and "E" gives (95,20)-(105,30).
            switch (Option)
            {
                case "NW":
                    X1 = e.X1 - 5;
                    Y1 = e.Y1 - 5;
                    break;
                case "N":
                    X1 = e.X1 - 5 + (e.X2 - e.X1) / 2;
                    Y1 = e.Y1 - 5;
                    break;
                case "NE":
                    X1 = e.X2 - 5;
                    Y1 = e.Y1 - 5;
                    break;
                case "E":
                    X1 = e.X2 - 5;
                    Y1 = e.Y1 - 5 + (e.Y2 - e.Y1) / 2;
                    break;
                case "SE":
                    X1 = e.X2 - 5;
                    Y1 = e.Y2 - 5;
                    break;
                case "S":
                    X1 = e.X1 - 5 + (e.X2 - e.X1) / 2;
                    Y1 = e.Y2 - 5;
                    break;
                case "SW":
                    X1 = e.X1 - 5;
                    Y1 = e.Y2 - 5;
                    break;
                case "W":
                    X1 = e.X1 - 5;
                    Y1 = e.Y1 - 5 + (e.Y2 - e.Y1) / 2;
                    break;
            }
            // Runs for every option; with an unknown string, X1/Y1 keep their old values and X2/Y2
            // are reset to 10 beyond them.
            X2 = X1 + 10;
            Y2 = Y1 + 10;
        }
    }
}
