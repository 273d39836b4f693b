/*
 * A CDisplayCtrl subclass that every test uses to drive the control the way a host would. The
 * constructor sizes and creates the control, loads a white image of the same size so that screen
 * and image coordinates match 1:1, and records each ShapeChangedEvent in two parallel lists. The
 * mouse helpers call the protected OnMouse* handlers and pump messages after each one, so
 * asynchronous refreshes finish before the next step. Screen puts the control on a borderless form
 * at the screen origin the first time it is called and captures its pixels; Dispose closes that
 * form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraviZo
{
    //以宿主的方式驱动控件：创建、加载与控件同尺寸的图像（1:1 显示），并通过控件自身的鼠标方法操作，每个事件后处理消息（异步刷新）
    public class CTestCtrl : CDisplayCtrl
    {
        /// <summary>
        /// EventList[i] and EventShapeList[i] describe the same event, because both are appended
        /// together in the handler below.
        /// </summary>
        public List<SHAPE_EVENT> EventList = new List<SHAPE_EVENT>();
        public List<CShape> EventShapeList = new List<CShape>();

        private Form form = null;

        public CTestCtrl(int nWidth = 200, int nHeight = 100, bool bLoadImage = true)
        {
            Size = new Size(nWidth, nHeight);
            CreateControl();
            if (bLoadImage) LoadImage(WhiteImage(nWidth, nHeight));
            ShapeChangedEvent += (enEventType, shape) =>
            {
                EventList.Add(enEventType);
                EventShapeList.Add(shape);
            };
        }
        public static Bitmap WhiteImage(int nWidth, int nHeight)
        {
            Bitmap image = new Bitmap(nWidth, nHeight);
            // Only the Graphics is disposed here; the bitmap goes to the caller, usually
            // LoadImage.
            Graphics g = Graphics.FromImage(image);
            g.Clear(Color.White);
            g.Dispose();
            return image;
        }
        //放到显示的窗体上，同步绘制后读取屏幕上的控件区域
        public Bitmap Screen()
        {
            if (form == null)
            {
                form = new Form();
                form.FormBorderStyle = FormBorderStyle.None;
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(0, 0);
                form.Controls.Add(this);
                form.Show();
            }
            // The size is reapplied on every call, so a resize made by a test after the first
            // capture reaches the form.
            form.ClientSize = Size;
            // Pending layout and paint messages are processed before the synchronous draw and the
            // copy.
            Application.DoEvents();
            Display(REFRESH_MODE.Sync);
            Bitmap bmp = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(bmp);
            // The copy is taken from the screen, so it depends on the form being shown and
            // uncovered at the origin.
            g.CopyFromScreen(PointToScreen(Point.Empty), Point.Empty, Size);
            g.Dispose();
            return bmp;
        }
        protected override void Dispose(bool disposing)
        {
            // The field is cleared before the base disposal, and the form is disposed only after
            // the control and only when disposing is true.
            Form formToClose = form;
            form = null;
            base.Dispose(disposing);
            if (disposing && formToClose != null) formToClose.Dispose();
        }
        public void Down(int x, int y)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Application.DoEvents();
        }
        public void MoveTo(int x, int y, MouseButtons button = MouseButtons.Left)
        {
            // The button defaults to Left, which makes a move a drag; tests pass None to hover.
            OnMouseMove(new MouseEventArgs(button, 0, x, y, 0));
            Application.DoEvents();
        }
        public void Up(int x, int y)
        {
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Application.DoEvents();
        }
        public void ClickAt(int x, int y)
        {
            Down(x, y);
            Up(x, y);
        }
        public void Drag(int x1, int y1, int x2, int y2)
        {
            // A hover move to the press point comes first, as with a real mouse, so hover state
            // such as the cursor over a handle is set before the press.
            MoveTo(x1, y1, MouseButtons.None);
            Down(x1, y1);
            MoveTo(x2, y2);
            Up(x2, y2);
        }
        public void Wheel(int x, int y, int nDelta)
        {
            // A delta of 120 is one wheel notch, and a negative value turns the other way.
            OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, x, y, nDelta));
            Application.DoEvents();
        }
    }
}
