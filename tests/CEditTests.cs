/*
 * Checks Select mode on shapes that the test adds directly: hit testing on click, the cursor over
 * a body or a handle, moving a shape by dragging its body, and reshaping or rotating it through
 * handles. The control reports through ShapeChangedEvent, sometimes with Edited and Selected
 * combined as flags. The asserted corners and centres show that CRectangle2D.Set takes centre x,
 * centre y, width and height.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BraviZo
{
    public class CEditTests
    {
        [Fact]
        public void ClickSelectsTheShapeUnderItAlone()
        {
            CTestCtrl ctrl = new CTestCtrl();
            CRectangle2D left = new CRectangle2D();
            // The left rectangle spans x 20..80 and the right one x 120..180, both over y 30..70,
            // which leaves a gap between them.
            left.Set(50, 50, 60, 40);
            CRectangle2D right = new CRectangle2D();
            right.Set(150, 50, 60, 40);
            ctrl.AddShape(left);
            ctrl.AddShape(right);
            ctrl.SetMode(CDisplayCtrl.MODE.Select);

            // (160,50) lies inside the right rectangle only.
            ctrl.ClickAt(160, 50);
            Assert.Equal(CDisplayCtrl.SHAPE_EVENT.Selected, ctrl.EventList[0]);
            Assert.Same(right, ctrl.EventShapeList[0]);
            Assert.True(right.Selected());
            Assert.False(left.Selected());

            // (180,70) is the right rectangle's lower-right corner; a move with no button only
            // changes the cursor.
            ctrl.MoveTo(180, 70, MouseButtons.None);     //SE 手柄
            Assert.Equal(Cursors.SizeNWSE, ctrl.Cursor);
            ctrl.MoveTo(160, 50, MouseButtons.None);
            Assert.Equal(Cursors.Hand, ctrl.Cursor);

            ctrl.EventList.Clear();
            // (100,90) is below both shapes, so the click clears the selection without raising any
            // event.
            ctrl.ClickAt(100, 90);
            Assert.Empty(ctrl.EventList);
            Assert.False(left.Selected() || right.Selected());
        }

        [Fact]
        public void SelectedShapeFollowsDrag()
        {
            CTestCtrl ctrl = new CTestCtrl();
            CPolygon2D polygon = new CPolygon2D();
            polygon.Add(20, 20);
            polygon.Add(80, 20);
            polygon.Add(50, 60);
            CRectangle2D rect = new CRectangle2D();
            rect.Set(150, 50, 40, 40);
            ctrl.AddShape(polygon);
            ctrl.AddShape(rect);
            ctrl.SetMode(CDisplayCtrl.MODE.Select);
            // Pressing inside the unselected polygon both selects and moves it in one gesture. The
            // offset (10,5) is added to every vertex, giving the events Selected and then
            // Edited|Selected.
            ctrl.Drag(50, 30, 60, 35);
            // The rectangle is grabbed at its centre (150,50) and moved by (-10,10); IsOver then
            // gives "C", as it does inside a body in the host tests, at the new centre.
            ctrl.Drag(150, 50, 140, 60);

            CDisplayCtrl.SHAPE_EVENT edited = CDisplayCtrl.SHAPE_EVENT.Edited | CDisplayCtrl.SHAPE_EVENT.Selected;
            Assert.Equal(new[] { CDisplayCtrl.SHAPE_EVENT.Selected, edited, CDisplayCtrl.SHAPE_EVENT.Selected, edited }, ctrl.EventList.ToArray());
            Assert.Equal(new[] { 30d, 25d, 90d, 25d, 60d, 65d }, polygon.PointList.SelectMany(pt => new[] { pt.X(), pt.Y() }));
            Assert.Equal(new[] { 140d, 60d }, new[] { rect.CenterX(), rect.CenterY() });
            Assert.Equal("C", rect.IsOver(140, 60));
        }

        [Fact]
        public void HandleDragChangesWhatTheHandleOwns()
        {
            CTestCtrl ctrl = new CTestCtrl(300, 200);
            CRectangle2D rect = new CRectangle2D();
            rect.Set(60, 50, 60, 40);
            CCircle2D circle = new CCircle2D();
            // A radius of 20√2 puts (170,170) on the circle, 20 px from the centre along each
            // axis.
            circle.Set(150, 150, 20 * System.Math.Sqrt(2));
            CLine2D line = new CLine2D();
            line.Set(200, 20, 280, 60);
            ctrl.AddShape(rect);
            ctrl.AddShape(circle);
            ctrl.AddShape(line);
            ctrl.SetMode(CDisplayCtrl.MODE.Select);

            // (90,70) is the SE corner of the 30..90 by 30..70 box and moves to (100,80). (65,30)
            // is then the middle of the top edge, and lifting it to y 20 gives corners
            // (30,20)-(100,80), centre (65,50) and size 70x60.
            ctrl.Drag(90, 70, 100, 80);     //SE
            ctrl.Drag(65, 30, 65, 20);      //N
            Assert.Equal(new[] { 30d, 20d, 100d, 80d }, new[] { rect.X1, rect.Y1, rect.X2, rect.Y2 });
            Assert.Equal(new[] { 65d, 50d, 70d, 60d }, new[] { rect.CenterX(), rect.CenterY(), rect.Width(), rect.Height() });

            // (280,60) is the line's end, so only the end point moves.
            ctrl.Drag(280, 60, 290, 70);
            Assert.Equal(new[] { 200d, 20d, 290d, 70d }, new[] { line.StartX(), line.StartY(), line.EndX(), line.EndY() });

            // Pulling the rim point from (170,170) to (180,180) leaves the centre in place and
            // sets the radius to the new distance, 30√2.
            ctrl.Drag(170, 170, 180, 180);
            Assert.Equal(new[] { 150d, 150d }, new[] { circle.CenterX(), circle.CenterY() });
            Assert.Equal(30 * System.Math.Sqrt(2), circle.Radius(), 6);
        }

        [Fact]
        public void RotationHandleTurnsRectangleTowardTheMouse()
        {
            CTestCtrl ctrl = new CTestCtrl();
            CRectangle2D rect = new CRectangle2D();
            rect.Set(100, 50, 60, 40);
            ctrl.AddShape(rect);
            ctrl.SetMode(CDisplayCtrl.MODE.Select);

            // The handle starts 10 px above the centre (100,50) at angle 0. Releasing at (150,50),
            // straight right of the centre, gives 90, so angles run clockwise on screen from up.
            ctrl.Drag(100, 40, 150, 50);
            Assert.Equal(90, rect.Angle(), 6);
            // Dragging to (100,90), straight below the centre, gives 180.
            ctrl.Drag(110, 50, 100, 90);    //旋转后手柄在中心右侧
            Assert.Equal(180, rect.Angle(), 6);
        }
    }
}
