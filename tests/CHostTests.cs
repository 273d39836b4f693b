/*
 * Checks the methods a host calls: adding shapes takes effect only once an image is loaded,
 * deleting and clearing raise one Deleted event per shape, clearing images leaves the background,
 * and a text's hit box follows the text when it moves.
 */
using System.Drawing;
using Xunit;

namespace BraviZo
{
    public class CHostTests
    {
        [Fact]
        public void HostShapesAddDeleteAndClear()
        {
            using (CTestCtrl ctrl = new CTestCtrl(200, 100, false))
            {
                CLine2D line = new CLine2D();
                line.Set(0, 50, 100, 50);
                ctrl.AddShape(line);
                // With no image loaded yet, AddShape leaves the control without the shape.
                Assert.False(ctrl.ContainsShape(line));

                // A 100x100 image in the 200x100 control is drawn 1:1 and centred, so image x maps
                // to screen x + 50.
                ctrl.LoadImage(CTestCtrl.WhiteImage(100, 100));
                CPoint2D point = new CPoint2D();
                point.Set(10, 10);
                CCircle2D circle = new CCircle2D();
                circle.Set(50, 50, 10);
                ctrl.AddShape(line);
                ctrl.AddShape(point);
                ctrl.AddShape(circle);
                // Of the three shapes, only the line crosses this pixel, so a non-white result
                // proves the line was drawn.
                Assert.NotEqual(Color.White.ToArgb(), ctrl.Screen().GetPixel(145, 50).ToArgb());   //图像坐标 (95, 50)

                ctrl.DeleteShape(point);
                Assert.False(ctrl.ContainsShape(point));
                Assert.True(ctrl.ContainsShape(line));
                ctrl.ClearShapes();
                Assert.False(ctrl.ContainsShape(line) || ctrl.ContainsShape(circle));
                // The first event comes from DeleteShape; ClearShapes then reports each remaining
                // shape in the order it was added.
                Assert.Equal(new[] { CDisplayCtrl.SHAPE_EVENT.Deleted, CDisplayCtrl.SHAPE_EVENT.Deleted, CDisplayCtrl.SHAPE_EVENT.Deleted }, ctrl.EventList.ToArray());
                Assert.Equal(new CShape[] { point, line, circle }, ctrl.EventShapeList.ToArray());
            }
        }

        [Fact]
        public void ClearImagesLeavesOnlyBackground()
        {
            using (CTestCtrl ctrl = new CTestCtrl())
            {
                Assert.Equal(Color.White.ToArgb(), ctrl.Screen().GetPixel(100, 50).ToArgb());
                ctrl.ClearImages();
                // The pixel that showed the white image now shows the control's BackColor.
                Assert.Equal(ctrl.BackColor.ToArgb(), ctrl.Screen().GetPixel(100, 50).ToArgb());
            }
        }

        [Fact]
        public void TextBoxCoversTheTextAlone()
        {
            using (CTestCtrl ctrl = new CTestCtrl(300, 200))
            {
                CText text = new CText();
                text.Set(100, 100, "AB");
                ctrl.AddShape(text);
                // The hit tests run only after a synchronous display of the text.
                ctrl.Display(CDisplayCtrl.REFRESH_MODE.Sync);

                Assert.Equal("NO", text.IsOver(10, 10));
                Assert.Equal("C", text.IsOver(105, 105));
                // Moving by (50,0) shifts the hit box too, so (105,105) drops out and (155,105)
                // falls inside.
                text.Move(50, 0);
                Assert.Equal("NO", text.IsOver(105, 105));
                Assert.Equal("C", text.IsOver(155, 105));
            }
        }
    }
}
