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
            PointList.Clear();
            for(int i=0;i<listPoint.Count;i++)
            {
                PointList.Add(listPoint[i]);
            }
        }
        public void Add(double x, double y)
        {
            CPoint2D point = new CPoint2D();
            point.Set(x, y);
            PointList.Add(point);
        }
        public void Add(CPoint2D point)
        {
            PointList.Add(point);
        }
        public void Remove(CPoint2D point)
        {
            PointList.Remove(point);
        }

        public override void Move(double dx, double dy)
        {
            base.Move(dx, dy);

            foreach (CPoint2D pt in PointList)
            {
                pt.Move(dx, dy);
            }
        }
        
        public override void Draw(System.Drawing.Graphics g, CCoord coord)
        {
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
