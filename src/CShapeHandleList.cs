/*
 * Base for edit overlays: it copies the edited shape's bounding box and keeps a list of handles
 * that subclasses fill. On every change to the box through SetObj, Move, Redim or Rotate, it
 * applies the base change first and then calls RePosition on each handle, so the handles follow
 * the new box. Hit tests check the handles before the box, and Draw paints only the handles.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    //CShape的子类构成List集合，以便操作。
    public class CShapeHandleList : CShape
    {
        protected System.Collections.ArrayList handles = null; //存储手柄的列表
        /// <summary>
        /// Reading the parent's box means a null parent throws. The handle list starts empty, so a
        /// subclass must add its handles after this constructor runs.
        /// </summary>
        public CShapeHandleList(CShape parent)
        {
            //被编辑的元素通常都是CShape的子类，它们包含位置信息(即外接矩形),通过这个矩形可以为新对象赋值
            X1 = parent.X1;
            Y1 = parent.Y1;
            X2 = parent.X2;
            Y2 = parent.Y2;
            handles = new System.Collections.ArrayList(); //存储手柄的列表初始化
        }

        public virtual void RePosition()
        {
            foreach (CShapeHandle handle in handles)
            {
                handle.RePosition(this);
            }
        }
        public override void SetObj(CShape shape)
        {
            base.SetObj(shape);
            RePosition();
        }
        public override void Move(double dx, double dy)
        {
            base.Move(dx, dy);
            //对应的控制点也需要相应的移动
            foreach (CShapeHandle handle in handles)
            {
                handle.RePosition(this);
            }
        }

        public override string IsOver(double ptX, double ptY)
        {
            //首先如果判断每个手柄，如果手柄大于0则返回
            foreach (CShapeHandle handle in handles)
            {
                // The first handle in list order that reports a non-empty code wins, so a handle
                // lying on the box edge takes precedence over "C".
                String sOver = handle.IsOver(ptX, ptY);
                if ("" != sOver)
                    return sOver;
            }
            if (Contains(ptX, ptY))     //如果判断不是在手柄上，则看看是否点在矩形里。
                return "C";             //如果点在矩形里则说明是矩形整体.
            else
                return "NO";
        }

        public override void Draw(Graphics g, CCoord coord)
        {
            //绘制每个手柄
            foreach (CShapeHandle handle in handles)
            {
                handle.Draw(g, coord);
            }
        }

        public override void Redim(double dx, double dy, string option)
        {
            base.Redim(dx, dy, option);

            // Update handles
            foreach (CShapeHandle handle in handles)
            {
                handle.RePosition(this);
            }
        }

        public override void Rotate(double x, double y)
        {
            base.Rotate(x, y);
            foreach (CShapeHandle handle in handles)
            {
                handle.RePosition(this);
            }
        }
    }
}
