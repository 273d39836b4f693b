/*
 * Checks that each drawing mode turns one mouse gesture into exactly one new shape, with
 * coordinates taken from the mouse positions. CTestCtrl loads an image the size of the control, so
 * image coordinates equal the mouse pixels and the expected values can be written down directly.
 * DrawOne is the shared path for shapes drawn by dragging. The text and polygon tests are built
 * from clicks instead: one compares screen captures, the other feeds vertices one at a time.
 */
using System.Drawing;
using System.Linq;
using Xunit;

namespace BraviZo
{
    public class CDrawTests
    {
        //在指定模式下从 (x1, y1) 拖到 (x2, y2)，应只新增一个图形
        private static CShape DrawOne(CDisplayCtrl.MODE mode, int x1, int y1, int x2, int y2)
        {
            CTestCtrl ctrl = new CTestCtrl();
            ctrl.SetMode(mode);
            ctrl.Drag(x1, y1, x2, y2);
            // Assert.Single returns the only recorded event and fails if the drag raised none or
            // several, so this also proves no Selected or Edited event followed the Added.
            Assert.Equal(CDisplayCtrl.SHAPE_EVENT.Added, Assert.Single(ctrl.EventList));
            Assert.True(ctrl.ContainsShape(ctrl.EventShapeList[0]));
            return ctrl.EventShapeList[0];
        }

        [Fact]
        public void DrawRectSpansPressAndRelease()
        {
            // Press (20,10) and release (80,50) become the corners X1,Y1 and X2,Y2 unchanged, and
            // the new rectangle is left selected.
            CRectangle2D rect = Assert.IsType<CRectangle2D>(DrawOne(CDisplayCtrl.MODE.DrawRect, 20, 10, 80, 50));
            Assert.Equal(new[] { 20d, 10d, 80d, 50d }, new[] { rect.X1, rect.Y1, rect.X2, rect.Y2 });
            Assert.True(rect.Selected());
        }

        [Fact]
        public void DrawLineRunsFromPressToRelease()
        {
            CLine2D line = Assert.IsType<CLine2D>(DrawOne(CDisplayCtrl.MODE.DrawLine, 20, 10, 80, 50));
            Assert.Equal(new[] { 20d, 10d, 80d, 50d }, new[] { line.StartX(), line.StartY(), line.EndX(), line.EndY() });
        }

        [Fact]
        public void DrawPointAtTheClick()
        {
            // Press and release share one spot, so the point comes from a click with no drag
            // distance.
            CPoint2D point = Assert.IsType<CPoint2D>(DrawOne(CDisplayCtrl.MODE.DrawPoint, 30, 40, 30, 40));
            Assert.Equal(new[] { 30d, 40d }, new[] { point.X(), point.Y() });
        }

        [Fact]
        public void DrawCircleCentredAtPressWithRadiusToRelease()
        {
            // The radius is the distance from press (50,50) to release (80,90): sqrt(30² + 40²) =
            // 50.
            CCircle2D circle = Assert.IsType<CCircle2D>(DrawOne(CDisplayCtrl.MODE.DrawCircle, 50, 50, 80, 90));
            Assert.Equal(new[] { 50d, 50d, 50d }, new[] { circle.CenterX(), circle.CenterY(), circle.Radius() });
        }

        [Fact]
        public void TextClickShowsTheControlsText()
        {
            // The text's drawn extent cannot be asserted numerically here, so the capture is
            // compared with a second control where an equal CText is added by hand.
            Bitmap drawn;
            using (CTestCtrl ctrl = new CTestCtrl())
            {
                // The drawn text shape takes its string from the control's Text property, not from
                // an argument.
                ctrl.Text = "AB";
                ctrl.SetMode(CDisplayCtrl.MODE.DrawText);
                ctrl.ClickAt(30, 20);
                Assert.IsType<CText>(Assert.Single(ctrl.EventShapeList));
                Assert.Equal(CDisplayCtrl.SHAPE_EVENT.Added, ctrl.EventList[0]);
                drawn = ctrl.Screen();
            }
            using (CTestCtrl ctrl = new CTestCtrl())
            {
                CText text = new CText();
                text.Set(30, 20, "AB");
                // The reference is selected so that it matches the drawn shape pixel for pixel,
                // which means the clicked text is also left selected.
                text.SetSelected(true);
                ctrl.AddShape(text);
                Bitmap expected = ctrl.Screen();
                // Both controls are the default 200x100, and each form sits at the screen origin,
                // so the same pixel indexes compare the same spots.
                for (int x = 0; x < expected.Width; x++)
                    for (int y = 0; y < expected.Height; y++)
                        Assert.Equal(expected.GetPixel(x, y), drawn.GetPixel(x, y));
            }
        }

        [Fact]
        public void PolygonClicksBecomeVerticesUntilFirstVertex()
        {
            using (CTestCtrl ctrl = new CTestCtrl())
            {
                ctrl.SetMode(CDisplayCtrl.MODE.DrawPolygon);
                ctrl.ClickAt(20, 20);
                // Capturing the screen while the polygon is still open forces a synchronous redraw
                // mid-gesture; the single event expected later shows this neither adds nor closes
                // it.
                ctrl.Screen();
                ctrl.ClickAt(80, 20);
                ctrl.ClickAt(50, 60);
                // (22,21) is within a couple of pixels of the first vertex (20,20), so it closes
                // the polygon instead of adding a fourth vertex.
                ctrl.ClickAt(22, 21);

                CPolygon2D polygon = Assert.IsType<CPolygon2D>(Assert.Single(ctrl.EventShapeList));
                Assert.Equal(CDisplayCtrl.SHAPE_EVENT.Added, ctrl.EventList[0]);
                Assert.Equal(new[] { 20d, 20d, 80d, 20d, 50d, 60d }, polygon.PointList.SelectMany(pt => new[] { pt.X(), pt.Y() }));
                // (35,40) is the midpoint of the closing edge from (50,60) back to (20,20).
                Assert.NotEqual(Color.White.ToArgb(), ctrl.Screen().GetPixel(35, 40).ToArgb());   //闭合边

                // After closing, a new click starts a fresh polygon: a second event arrives for a
                // different object, and the finished one keeps its three vertices.
                ctrl.ClickAt(100, 50);
                Assert.Equal(2, ctrl.EventShapeList.Count);
                Assert.NotSame(polygon, ctrl.EventShapeList[1]);
                Assert.Equal(3, polygon.PointList.Count);
            }
        }
    }
}
