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
    }
}
