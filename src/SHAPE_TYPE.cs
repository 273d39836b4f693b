/*
 * Integer codes for shape kinds; each shape's constructor sets its ShapeType to one of them.
 */
namespace BraviZo
{
    public enum SHAPE_TYPE : int
    {
        Undefined = 0,
        Point = 1,
        LineSegment = 2,
        Rectangle = 3,
        Circle = 4,
        Text = 5,
        Polygon = 6,
    }
}
