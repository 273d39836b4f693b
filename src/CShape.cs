/*
 * Base class for shapes and their handles, holding shared name, interaction flag, border and fill
 * settings, and the shape kind. SetObj copies another shape's box and these settings onto this
 * one, which is how handles copy their parent's geometry.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    //绘制图形的类
    public class CShape : IShapeEdit
    {
        public bool Interaction { get; set; }  //绘制时是否立刻进行实体绘制
        public string ShapeName { get; set; }

        public Color BorderColor = Color.Green;
        public System.Drawing.Drawing2D.DashStyle BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        public UInt32 BorderWidth = 2;
        public Color FillColor = Color.Red;
        public SHAPE_TYPE ShapeType { get; protected set; }

        public CShape()
        {
        }
        public virtual void SetObj(CShape shape)
        {
            // ShapeType and the angle are not copied, so each object keeps its own kind.
            X1 = shape.X1;
            Y1 = shape.Y1;
            X2 = shape.X2;
            Y2 = shape.Y2;
            BorderColor = shape.BorderColor;
            BorderStyle = shape.BorderStyle;
            BorderWidth = shape.BorderWidth;
            FillColor = shape.FillColor;
            Interaction = shape.Interaction;
            ShapeName = shape.ShapeName;
        }
        public virtual CRectangle2D GetBoundingRect()
        {
            // Returns null in the base class; callers must handle a null result.
            return null;
        }

    }

}
