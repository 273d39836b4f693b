/*
 * Maps between control pixels and image pixels for the display control. XRect holds the rectangle,
 * in control pixels, that the image currently occupies; CCoord keeps it together with per-axis
 * scales of image pixels per control pixel, recomputed by Init and Zoom. ViewToPhy turns a control
 * position into image coordinates and PhyToView reverses it, while panning shifts the rectangle
 * and zooming scales its corners about a fixed point.
 */
using System;
using System.Drawing;

namespace BraviZo
{
    /// <summary>
    /// Axis-aligned rectangle kept as four edges in the order left, right, top, bottom; Check
    /// reorders them so left ≤ right and top ≤ bottom, e.g. Set(10, 2, 8, 3) ends as left 2, right
    /// 10, top 3, bottom 8.
    /// </summary>
    public class XRect
    {
        double _left;
        double _right;
        double _top;
        double _bottom;
        public XRect()
        {
            _left = _right = _top = _bottom = 0;
            Check();
        }
        /// <summary>
        /// Stores the four values as given, without calling Check.
        /// </summary>
        public XRect(double l, double r, double t, double b)
        {
            _left = l;
            _top = t;
            _right = r;
            _bottom = b;
        }
        public XRect(CPoint2D pt1, CPoint2D pt2)
        {
            _left = pt1.X();
            _top = pt1.Y();
            _right = pt2.X();
            _bottom = pt2.Y();
            Check();
        }
        public XRect(Rectangle rt)
        {
            _left = rt.Left;
            _right = rt.Right;
            _bottom = rt.Bottom;
            _top = rt.Top;
            Check();
        }
        public double Left()
        {
            return _left;
        }
        public double Right()
        {
            return _right;
        }
        public double Top()
        {
            return _top;
        }
        public double Bottom()
        {
            return _bottom;
        }
        /// <summary>
        /// Abs keeps the width non-negative even for edges that were never reordered.
        /// </summary>
        public double Width()
        {
            return System.Math.Abs(_right - _left);
        }
        public double Height()
        {
            return System.Math.Abs(_bottom - _top);
        }
        public void Set(double l, double r, double t, double b)
        {
            _left = l;
            _top = t;
            _right = r;
            _bottom = b;
            Check();
        }
        /// <summary>
        /// Shifts every edge by the same amount, so size and edge order are unchanged and no Check
        /// is needed.
        /// </summary>
        public void Move(double dX, double dY)
        {
            _left += dX;
            _right += dX;
            _top += dY;
            _bottom += dY;
        }
        /// <summary>
        /// The int casts truncate toward zero, so fractional edges and sizes lose their fraction.
        /// </summary>
        public Rectangle Rect()
        {
            return new Rectangle((int)_left, (int)_top, (int)Width(), (int)Height());
        }
        private void Check()
        {
            double dbLeft = System.Math.Min(_left, _right);
            double dbRight = System.Math.Max(_left, _right);
            _left = dbLeft;
            _right = dbRight;

            double dbTop = System.Math.Min(_top, _bottom);
            double dbBottom = System.Math.Max(_top, _bottom);
            _top = dbTop;
            _bottom = dbBottom;
        }

    };


    /// <summary>
    /// Holds the image placement and the image-to-control scale. Until Init runs, both conversion
    /// methods return their input unchanged.
    /// </summary>
    public class CCoord
    {
        private bool m_bInit = false;
        private Rectangle m_viewRect = new Rectangle();
        private XRect m_phyRect = new XRect();
        private double scalex = 1;
        private double scaley = 1;
        private int m_nImageWidth = 0;
        private int m_nImageHeight = 0;
        public CCoord()
        {
            m_bInit = false;
        }

        public XRect PhyRect()
        {
            return m_phyRect;
        }
        public Rectangle ViewRect()
        {
            return m_viewRect;
        }

        /// <summary>
        /// Scale is image pixels per control pixel on each axis; e.g. a 1000-pixel-wide image
        /// placed 500 pixels wide gives scalex 2. The division is in double, so a zero-width
        /// rectangle yields an infinite or NaN scale rather than an exception. The view rectangle
        /// is stored but no conversion here uses it.
        /// </summary>
        public void Init(Rectangle viewRect, XRect phyRect, int nWidth, int nHeight)
        {
            m_viewRect = viewRect;
            m_phyRect = phyRect;
            m_nImageWidth = nWidth;
            m_nImageHeight = nHeight;
            scalex = m_nImageWidth / m_phyRect.Width();
            scaley = m_nImageHeight / m_phyRect.Height();
            m_bInit = true;
        }
        /// <summary>
        /// Panning moves the image rectangle by a control-pixel delta; the scales stay valid
        /// because the size does not change.
        /// </summary>
        public void Move(double dX, double dY)
        {
            m_phyRect.Move(dX, dY);
        }
        /// <summary>
        /// Scales both corners' distances from pt by dbScale, so the image point under pt stays
        /// fixed. E.g. rect (100,100)-(300,200), pt (100,100), scale 1.1: the top-left stays, the
        /// bottom-right moves to (320,210), and a 1000-pixel-wide image now maps at 1000 / 220 ≈
        /// 4.55 image pixels per control pixel.
        /// </summary>
        public void Zoom(double dbScale, Point pt)
        {
            double X1 = 0.0;
            double Y1 = 0.0;
            double X2 = 0.0;
            double Y2 = 0.0;

            GetScalingPoint(m_phyRect.Left(), m_phyRect.Top(), pt.X, pt.Y, dbScale, 0, 0, out X1, out Y1);
            GetScalingPoint(m_phyRect.Right(), m_phyRect.Bottom(), pt.X, pt.Y, dbScale, 0, 0, out X2, out Y2);
            m_phyRect.Set(X1, X2, Y1, Y2);
            scalex = m_nImageWidth / m_phyRect.Width();
            scaley = m_nImageHeight / m_phyRect.Height();
        }
        /// <summary>
        /// Example with image left edge 50 and scalex 2: control x 150 becomes (150 − 50) × 2 =
        /// 200.
        /// </summary>
        public void ViewToPhy(ref double dbX, ref double dbY)
        {
            if (!m_bInit) return;
            dbX = (dbX - m_phyRect.Left()) * scalex;
            dbY = (dbY - m_phyRect.Top()) * scaley;
        }
        /// <summary>
        /// Inverse of ViewToPhy: with the same numbers, image x 200 becomes 200 / 2 + 50 = 150.
        /// </summary>
        public void PhyToView(ref double dbX, ref double dbY)
        {
            if (!m_bInit) return;
            dbX = dbX / scalex + m_phyRect.Left();
            dbY = dbY / scaley + m_phyRect.Top();
        }
        public double ScaleX()
        {
            return scalex;
        }
        public double ScaleY()
        {
            return scaley;
        }
        /// <summary>
        /// Returns the distance and angle of the current point from the center. The branches give
        /// the same angle as Math.Atan2(dy, dx), between −π and π, and a point on the center yields
        /// distance 0 and angle 0.
        /// </summary>
        private Tuple<double, double> Get2PointAngle(double currentX, double currentY, double centerX, double centerY)
        {
            double dx = currentX - centerX;
            double dy = currentY - centerY;
            double Rho = Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
            if (dx > 0)
            {
                return new Tuple<double, double>(Rho, Math.Atan(dy / dx));
            }
            else if (dx < 0 && dy >= 0)
            {
                return new Tuple<double, double>(Rho, (Math.Atan(dy / dx) + Math.PI));
            }
            else if (dx < 0 && dy < 0)
            {
                return new Tuple<double, double>(Rho, (Math.Atan(dy / dx) - Math.PI));
            }
            else if (dx == 0 && dy > 0)
            {
                return new Tuple<double, double>(Rho, (Math.PI / 2));
            }
            else if (dx == 0 && dy < 0)
            {
                return new Tuple<double, double>(Rho, (-Math.PI / 2));
            }
            else
            {
                return new Tuple<double, double>(Rho, 0);
            }
        }
        /// <summary>
        /// Going to polar form and back amounts to center + scale × (src − center), plus the
        /// offset, which Zoom passes as zero.
        /// </summary>
        private void GetScalingPoint(double srcPointX, double srcPointY, double centerX, double centerY, double scale, double offsetX, double offsetY, out double dbPointX, out double dbPointY)
        {
            Tuple<double, double> polar;
            double Rho;
            double Theta;
            double modifyRho;
            polar = Get2PointAngle(srcPointX, srcPointY, centerX, centerY);
            Rho = polar.Item1;
            Theta = polar.Item2;
            modifyRho = scale * Rho;
            dbPointX = modifyRho * Math.Cos(Theta) + centerX + offsetX;
            dbPointY = modifyRho * Math.Sin(Theta) + centerY + offsetY;
        }

    }//end of class
}
