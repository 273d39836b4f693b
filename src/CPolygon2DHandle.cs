/*
 * Gives a polygon a handle list; Setup adds no handles, and the Draw override paints nothing.
 */
namespace BraviZo
{
    public class CPolygon2DHandle : CShapeHandleList
    {
        public CPolygon2DHandle(CShape parent) : base(parent)
        {
            Setup();
        }
        private void Setup()
        {
        }
        public override void Draw(System.Drawing.Graphics g, CCoord coord)
        {

        }
    }

}
