using System.Drawing;
using System.Linq;
using Xunit;

namespace BraviZo
{
    public class CDrawTests
    {
        [Fact]
        public void DrawRectSpansPressAndRelease()
        {
            CTestCtrl ctrl = new CTestCtrl();
            ctrl.SetMode(CDisplayCtrl.MODE.DrawRect);
            ctrl.Drag(20, 10, 80, 50);

            Assert.Equal(CDisplayCtrl.SHAPE_EVENT.Added, Assert.Single(ctrl.EventList));
            CRectangle2D rect = Assert.IsType<CRectangle2D>(ctrl.EventShapeList[0]);
            Assert.Equal(new[] { 20d, 10d, 80d, 50d }, new[] { rect.X1, rect.Y1, rect.X2, rect.Y2 });
            Assert.True(rect.Selected());
            Assert.True(ctrl.ContainsShape(rect));
        }

        [Fact]
        public void TextClickShowsTheControlsText()
        {
            Bitmap drawn;
            using (CTestCtrl ctrl = new CTestCtrl())
            {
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
                text.SetSelected(true);
                ctrl.AddShape(text);
                Bitmap expected = ctrl.Screen();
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
                ctrl.Screen();
                ctrl.ClickAt(80, 20);
                ctrl.ClickAt(50, 60);
                ctrl.ClickAt(22, 21);

                CPolygon2D polygon = Assert.IsType<CPolygon2D>(Assert.Single(ctrl.EventShapeList));
                Assert.Equal(CDisplayCtrl.SHAPE_EVENT.Added, ctrl.EventList[0]);
                Assert.Equal(new[] { 20d, 20d, 80d, 20d, 50d, 60d }, polygon.PointList.SelectMany(pt => new[] { pt.X(), pt.Y() }));
                Assert.NotEqual(Color.White.ToArgb(), ctrl.Screen().GetPixel(35, 40).ToArgb());   //闭合边

                ctrl.ClickAt(100, 50);
                Assert.Equal(2, ctrl.EventShapeList.Count);
                Assert.NotSame(polygon, ctrl.EventShapeList[1]);
                Assert.Equal(3, polygon.PointList.Count);
            }
        }
    }
}
