using System.Drawing;
using Xunit;

namespace BraviZo
{
    public class CHostTests
    {
        [Fact]
        public void ClearImagesLeavesOnlyBackground()
        {
            using (CTestCtrl ctrl = new CTestCtrl())
            {
                Assert.Equal(Color.White.ToArgb(), ctrl.Screen().GetPixel(100, 50).ToArgb());
                ctrl.ClearImages();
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
                ctrl.Display(CDisplayCtrl.REFRESH_MODE.Sync);

                Assert.Equal("NO", text.IsOver(10, 10));
                Assert.Equal("C", text.IsOver(105, 105));
                text.Move(50, 0);
                Assert.Equal("NO", text.IsOver(105, 105));
                Assert.Equal("C", text.IsOver(155, 105));
            }
        }
    }
}
