using System.Linq;
using Xunit;

namespace BraviZo
{
    public class CEditTests
    {
        [Fact]
        public void SelectedPolygonFollowsDrag()
        {
            CTestCtrl ctrl = new CTestCtrl();
            CPolygon2D polygon = new CPolygon2D();
            polygon.Add(20, 20);
            polygon.Add(80, 20);
            polygon.Add(50, 60);
            ctrl.AddShape(polygon);
            ctrl.SetMode(CDisplayCtrl.MODE.Select);
            ctrl.Drag(50, 30, 60, 35);

            Assert.Equal(new[] { CDisplayCtrl.SHAPE_EVENT.Selected, CDisplayCtrl.SHAPE_EVENT.Edited | CDisplayCtrl.SHAPE_EVENT.Selected }, ctrl.EventList.ToArray());
            Assert.Equal(new[] { 30d, 25d, 90d, 25d, 60d, 65d }, polygon.PointList.SelectMany(pt => new[] { pt.X(), pt.Y() }));
        }
    }
}
