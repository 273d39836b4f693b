/*
 * Checks the view transform: fitting the image centred, refitting on resize, zooming with the
 * wheel about the cursor, panning until AutoFit, and the red centre cross. Zoom and pan are mostly
 * measured indirectly, by drawing shapes afterwards and reading their image coordinates; one check
 * calls CCoord directly.
 */
using System;
using System.Drawing;
using System.Reflection;
using Xunit;

namespace BraviZo
{
    public class CViewTests
    {
        [Fact]
        public void ImageFitsCentredAndRefitsOnResize()
        {
            using (CTestCtrl ctrl = new CTestCtrl(200, 100, false))
            {
                // The image's height limits the scale to 1, so it is centred between bands of
                // background 50 px wide, at x 0..50 and 150..200.
                ctrl.LoadImage(CTestCtrl.WhiteImage(100, 100));
                Bitmap screen = ctrl.Screen();
                Assert.Equal(ctrl.BackColor.ToArgb(), screen.GetPixel(45, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), screen.GetPixel(55, 5).ToArgb());
                Assert.Equal(Color.White.ToArgb(), screen.GetPixel(145, 95).ToArgb());
                Assert.Equal(ctrl.BackColor.ToArgb(), screen.GetPixel(155, 50).ToArgb());

                // At 200x200 the scale becomes 2, and the image fills the control edge to edge.
                ctrl.Size = new Size(200, 200);
                screen = ctrl.Screen();
                Assert.Equal(Color.White.ToArgb(), screen.GetPixel(5, 5).ToArgb());
                Assert.Equal(Color.White.ToArgb(), screen.GetPixel(195, 195).ToArgb());
            }
        }

        [Fact]
        public void WheelZoomsAboutTheCursor()
        {
            CTestCtrl ctrl = new CTestCtrl();
            ctrl.SetMode(CDisplayCtrl.MODE.Zoom);
            // One notch up at (100,50) zooms in by 1.1 about the cursor. A 40 px drag then covers
            // 40/1.1 image px, and its centre under the cursor stays at (100,50).
            ctrl.Wheel(100, 50, 120);
            ctrl.SetMode(CDisplayCtrl.MODE.DrawRect);
            ctrl.Drag(80, 40, 120, 60);
            CRectangle2D rect = (CRectangle2D)ctrl.EventShapeList[0];
            Assert.Equal(40 / 1.1, rect.Width(), 6);
            Assert.Equal(100, rect.CenterX(), 6);
            Assert.Equal(50, rect.CenterY(), 6);

            ctrl.SetMode(CDisplayCtrl.MODE.Zoom);
            // One notch down multiplies the scale by 0.9, giving 1.1 × 0.9 = 0.99.
            ctrl.Wheel(100, 50, -120);
            ctrl.SetMode(CDisplayCtrl.MODE.DrawRect);
            ctrl.Drag(80, 40, 120, 60);
            Assert.Equal(40 / (1.1 * 0.9), ((CRectangle2D)ctrl.EventShapeList[1]).Width(), 6);

            //缩放后未刷新前，坐标换算也须使用新的比例
            CCoord coord = new CCoord();
            // The rectangle matches the fitted layout above, x 50..150 and y 0..100. Zoom 2 about
            // view (100,50), which shows image (50,50); view (150,100) is then 50 px off on each
            // axis, or 25 image px, giving (75,75).
            coord.Init(ctrl.ClientRectangle, new XRect(50, 150, 0, 100), 100, 100);
            coord.Zoom(2, new Point(100, 50));
            double dbX = 150, dbY = 100;
            coord.ViewToPhy(ref dbX, ref dbY);
            Assert.Equal(75, dbX, 6);
            Assert.Equal(75, dbY, 6);
        }

        [Fact]
        public void PanShiftsImageCoordinatesUntilAutoFit()
        {
            CTestCtrl ctrl = new CTestCtrl();
            ctrl.SetMode(CDisplayCtrl.MODE.Move);
            // The private canvas is read through reflection before the pan, so the test can check
            // afterwards that it was replaced.
            Bitmap screenBmp = (Bitmap)typeof(CDisplayCtrl).GetField("ScreenBmp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctrl);
            ctrl.Drag(100, 50, 130, 60);
            // Reading Width from a disposed GDI+ bitmap throws ArgumentException.
            Assert.Throws<ArgumentException>(() => screenBmp.Width);     //替换的画布已释放
            ctrl.SetMode(CDisplayCtrl.MODE.DrawPoint);
            // After the (30,10) pan, a click at (130,60) lands on image (100,50); once AutoFit
            // restores 1:1, the same click gives (130,60).
            ctrl.ClickAt(130, 60);
            ctrl.AutoFit();
            ctrl.ClickAt(130, 60);

            CPoint2D panned = (CPoint2D)ctrl.EventShapeList[0];
            CPoint2D fitted = (CPoint2D)ctrl.EventShapeList[1];
            Assert.Equal(new[] { 100d, 50d, 130d, 60d }, new[] { panned.X(), panned.Y(), fitted.X(), fitted.Y() });
        }

        [Fact]
        public void CrossThroughImageCentreUntilTurnedOff()
        {
            using (CTestCtrl ctrl = new CTestCtrl(200, 100, false))
            {
                ctrl.LoadImage(CTestCtrl.WhiteImage(100, 100));
                ctrl.DisplayCross(true);
                Bitmap screen = ctrl.Screen();
                Assert.True(IsRed(screen.GetPixel(100, 10)));     //竖线
                Assert.True(IsRed(screen.GetPixel(25, 50)));      //横线，超出图像边缘
                Assert.False(IsRed(screen.GetPixel(15, 50)));     //超出 30 像素之外

                ctrl.DisplayCross(false);
                Assert.Equal(Color.White.ToArgb(), ctrl.Screen().GetPixel(100, 10).ToArgb());
            }
        }

        private static bool IsRed(Color c)
        {
            // Loose thresholds accept the cross's red even where anti-aliasing blends it with the
            // background.
            return 150 < c.R && c.G < 100;
        }
    }
}
