/*
 * An editing handle labelled with an option string that reports that label when a point falls
 * inside its box. The constructor copies the parent shape's box and style through SetObj.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    public class CShapeHandle : CShape
    {
        public String Option = "NO";

        public CShapeHandle(CShape shape, string o)
        {
            Option = o;
            SetObj(shape);
        }
        //检测点是否在矩形框内
        public override string IsOver(double ptX, double ptY)
        {
            // A negative width or height gives an empty rectangle, so Contains is false for every
            // point.
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)X1, (float)Y1, (float)(X2 - X1), (float)(Y2 - Y1));
            if (rect.Contains((float)ptX, (float)ptY))
            {
                return Option;
            }
            else
            {
                // An empty string signals a miss, while a hit returns Option.
                return "";
            }
        }
        public virtual void RePosition(CShape e)
        {
        }
    }
}
