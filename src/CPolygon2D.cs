/*
 * Holds a polygon as an ordered vertex list and keeps the inherited X1/Y1/X2/Y2 box equal to the
 * vertices' extent. Every change to the list (Set, either Add or Remove) recomputes that box,
 * which then refreshes the handle list through SetObj. Move shifts the box, each vertex and the
 * handles by the same offset. Draw projects each vertex with coord.PhyToView and outlines the
 * polygon once it has at least two points.
 */
using System.Collections.Generic;

namespace BraviZo
{
    public class CPolygon2D : CShape
    {
        public List<CPoint2D> PointList = new List<CPoint2D>();
        CPolygon2DHandle PolygonHandle = null;

        public CPolygon2D()
        {
            ShapeType = SHAPE_TYPE.Polygon;
            PolygonHandle = new CPolygon2DHandle(this);
        }

        public void Set(List<CPoint2D> listPoint)
        {
            // The list is cleared and refilled, so later changes to the caller's list do not reach
            // PointList; the point objects themselves are added as given.
            PointList.Clear();
            for(int i=0;i<listPoint.Count;i++)
            {
                PointList.Add(listPoint[i]);
            }
            SetBoundingBox();
        }
        public void Add(double x, double y)
        {
            CPoint2D point = new CPoint2D();
            point.Set(x, y);
            PointList.Add(point);
            SetBoundingBox();
        }
        public void Add(CPoint2D point)
        {
            PointList.Add(point);
            SetBoundingBox();
        }
        public void Remove(CPoint2D point)
        {
            // Removes the first matching point; a point that is not in the list changes nothing,
            // but the box is still recomputed.
            PointList.Remove(point);
            SetBoundingBox();
        }
        //根据所有顶点，赋值给外接矩形
        private void SetBoundingBox()
        {
            // With no vertices the box keeps its previous values and the handle list is not
            // refreshed.
            if (PointList.Count == 0) return;
            // Seeding with the first vertex keeps the min/max correct for negative coordinates;
            // points (1,5), (4,2), (3,7) give X1=1, Y1=2, X2=4, Y2=7.
            X1 = X2 = PointList[0].X();
            Y1 = Y2 = PointList[0].Y();
            foreach (CPoint2D pt in PointList)
            {
                X1 = System.Math.Min(X1, pt.X());
                Y1 = System.Math.Min(Y1, pt.Y());
                X2 = System.Math.Max(X2, pt.X());
                Y2 = System.Math.Max(Y2, pt.Y());
            }
            // Refreshed here so that every path that changes the vertices also updates the handle
            // list.
            PolygonHandle.SetObj(this);
        }

        public override void Move(double dx, double dy)
        {
            base.Move(dx, dy);

            foreach (CPoint2D pt in PointList)
            {
                pt.Move(dx, dy);
            }
            PolygonHandle.Move(dx, dy);
        }
        
        public override void Draw(System.Drawing.Graphics g, CCoord coord)
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[PointList.Count];
            for (int i = 0; i < PointList.Count; i++)
            {
                double pX = PointList[i].X();
                double pY = PointList[i].Y();
                coord.PhyToView(ref pX, ref pY);
                points[i] = new System.Drawing.PointF((float)pX, (float)pY);
            }

            System.Drawing.Pen p = new System.Drawing.Pen(BorderColor, BorderWidth);
            p.DashStyle = BorderStyle;
            // Selection swaps in a red pen passed through Transparency with 120 and one unit
            // wider; this class draws no edit handles.
            if (Selected())
            {
                //通过改变颜色来指示该元素被选中
                p.Color = System.Drawing.Color.Red;
                p.Color = Transparency(p.Color, 120);
                p.Width += 1;
            }
            // DrawPolygon needs at least two points, so an empty or single-vertex polygon draws
            // nothing.
            if (1 < points.Length)
                g.DrawPolygon(p, points);
            p.Dispose();
        }
        public override string IsOver(double ptX, double ptY)
        {
            return PolygonHandle.IsOver(ptX, ptY);
        }

        public override void Redim(double dx, double dy, string option)
        {
            base.Redim(dx, dy, option);
            PolygonHandle.Redim(dx, dy, option);
        }
    }

}
