/*
 * Base state and default behaviour for editable shapes: a bounding box from X1,Y1 to X2,Y2,
 * selection and edit-enable flags, and an angle in degrees. Move shifts the whole box, Redim moves
 * only the edges named by a compass code, Contains tests the box, and Rotate turns a point into an
 * angle around the box centre. Draw and IsOver do nothing here, and subclasses override them.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    public class IShapeEdit
    {
        public double X1;
        public double Y1;
        public double X2;
        public double Y2;


        private bool selected = false;
        private bool editEnable = true;
        protected double _angle = 0;

        #region 用于编辑操作

        //设置被选中
        public void SetSelected(bool flag)
        {
            selected = flag;
        }
        //是否被选中
        public bool Selected()
        {
            return selected;
        }
        //设置并显示编辑手柄
        public void SetEditEnable(bool flag)
        {
            editEnable = flag;
        }
        //是否显示手柄
        public bool EditEnable()
        {
            return editEnable;
        }
        //角度设置
        public virtual void SetAngle(double angle)
        {
            _angle = angle;
        }
        //角度获取
        public double Angle()
        {
            return _angle;
        }

        /// <summary>
        /// Clamps the alpha to 0..255 and keeps the colour's RGB; for example, 300 becomes 255.
        /// </summary>
        protected System.Drawing.Color Transparency(System.Drawing.Color c, int v)
        {
            if (v < 0)
                v = 0;
            if (v > 255)
                v = 255;
            return System.Drawing.Color.FromArgb(v, c);
        }

        /// <summary>
        /// 提供检测点击是否在图元上面的机制，该机制可以检测点在，边界上面，也可以根据需要反向检测是否点在图元内部
        /// 根据位置关系，判定图形是否被选中
        /// </summary>
        public virtual bool Contains(double ptX, double ptY)
        {

            // Test for intersection
            System.Drawing.RectangleF rect;
            // A box with X2 below X1 or Y2 below Y1 has a negative size, and RectangleF.Contains
            // then matches no point.
            rect = new System.Drawing.RectangleF();
            rect.X = (float)X1;
            rect.Y = (float)Y1;
            rect.Width = (float)(X2 - X1);
            rect.Height = (float)(Y2 - Y1);
            return rect.Contains((float)ptX, (float)ptY);
        }


        //绘制操作
        public virtual void Draw(Graphics g, CCoord coord)
        {
            //纯虚函数
        }

        //移动操作
        public virtual void Move(double dx, double dy)
        {
            X1 += dx;
            Y1 += dy;
            X2 += dx;
            Y2 += dy;
        }

        //根据手柄来判断旋转操作
        public virtual void Rotate(double ptX, double ptY)
        {
            _angle = _rotate(ptX, ptY);
        }
        //根据手柄编辑位置，判定是否有图元被选中
        public virtual String IsOver(double ptX, double ptY)
        {
            return "";
        }
        //编辑操作，根据原始矩形的编辑手柄来拖动，从而确定当前的矩形，在具体的图形类里要去实现编辑操作
        public virtual void Redim(double dx, double dy, string option)
        {
            // Each code moves the edges it names: N and S move Y1 and Y2, W and E move X1 and X2.
            // For example, NE with dx 5 and dy -3 adds 5 to X2 and -3 to Y1. An unknown code
            // changes nothing, and nothing keeps X1 below X2 or Y1 below Y2.
            switch (option)
            {
                case "NW":
                    X1 += dx;
                    Y1 += dy;
                    break;
                case "N":
                    Y1 += dy;
                    break;
                case "NE":
                    X2 += dx;
                    Y1 += dy;
                    break;
                case "E":
                    X2 += dx;
                    break;
                case "SE":
                    X2 += dx;
                    Y2 += dy;
                    break;
                case "S":
                    Y2 += dy;
                    break;
                case "SW":
                    X1 += dx;
                    Y2 += dy;
                    break;
                case "W":
                    X1 += dx;
                    break;
            }
        }
        #endregion

        #region 用于旋转
        /// <summary>
        /// Gives the direction from the box centre to the point in 0..360, counted from the
        /// negative y axis toward positive x. Relative to the centre, (0,-10) gives 0, (10,-10)
        /// gives 45, (10,0) gives 90, (10,10) gives 135, (0,10) gives 180, (-10,0) gives 270 and
        /// (-10,-10) gives 315. Each branch adds a quadrant base t to an arctangent part, and the
        /// centre itself gives 270.
        /// </summary>
        protected double _rotate(double x, double y)
        {
            //先求解原点到当前点的向量
            double centerX = (X1 + X2) / 2;
            double centerY = (Y1 + Y2) / 2;

            double dx = x - centerX;
            double dy = y - centerY;
            double t = 0;
            double angle = 0;
            double rotaAngle = 0;
            if (dx > 0 && dy > 0)   //第一象限
            {
                t = 90;
                angle = Math.Abs(Math.Atan(dy / dx) * 180 / Math.PI);
            }
            else if (dx <= 0 && dy >= 0)    //第二象限
            {
                t = 180;
                if (dy > 0)
                    angle = (float)Math.Abs(Math.Atan(dx / dy) * 180 / Math.PI);
                else if (dy == 0)
                    t = 270;
            }
            else if (dx < 0 && dy < 0)      //第三象限
            {
                t = 270;
                angle = (float)Math.Abs(Math.Atan(dy / dx) * 180 / Math.PI);
            }
            else                            //第四象限
            {
                t = 0;
                angle = (float)Math.Abs(Math.Atan(dx / dy) * 180 / Math.PI);
            }
            //因为开始的时候，默认是有一个90度的偏移
            rotaAngle = t + angle;
            return rotaAngle;
        }
        #endregion
    }

}
