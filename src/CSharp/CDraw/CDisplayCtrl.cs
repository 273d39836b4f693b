/*
 * A WinForms control that shows one bitmap, fitted or zoomed inside it, keeps a list of shapes in
 * image-pixel coordinates, and turns mouse input into selecting, moving, resizing, panning,
 * zooming and drawing new shapes. The mouse handlers share the pressed flag, the press and latest
 * positions and the Option tag from hit-testing, so MouseDown has to run before MouseMove and
 * MouseUp can act on a drag. Rendering has two stages: the background bitmap holding the image is
 * rebuilt only when the canvas or image has changed, while every Display call recomposes shapes
 * and previews on top and copies the result onto the control. Shape additions, deletions, edits
 * and selections are reported through ShapeChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraviZo
{
    public class CDisplayCtrl : UserControl
    {
        /// <summary>
        /// Drawn and hit-tested in list order, so on a click the earliest-added shape under the
        /// cursor wins.
        /// </summary>
        private List<CShape> ShapeList = new List<CShape>();

        /// <summary>
        /// Tag from the last IsOver call (C, NO, a handle name or ROT), shared between hover,
        /// press, drag and release to choose between moving, rotating and resizing.
        /// </summary>
        private string Option = "";
        /// <summary>
        /// The canvas flag marks a change in image placement or control size, the image flag a new
        /// or cleared bitmap; either one makes displayImpl rebuild the background.
        /// </summary>
        private bool m_bCanvasChanged = true;
        private bool m_bInputImageChanged = false;
        /// <summary>
        /// ScreenBackBmp holds the background with only the image; ScreenBmp is the composed frame
        /// that gets copied to the control.
        /// </summary>
        private Bitmap ScreenBmp = null;
        private Bitmap ScreenBackBmp = null;

        /// <summary>
        /// Fitted placement of the image in control pixels, filled by GetImageDisplaySize.
        /// </summary>
        private XRect ImagePhySize = new XRect();
        private Bitmap InputImage = null;

        /// <summary>
        /// Drawing modes occupy the low 16 bits and Draw = 0xFFFF covers them all, so (mode &amp;
        /// Draw) &gt; 0 is true for any DrawXxx; the other modes are single bits above that range
        /// and are tested with &amp;. MouseUp compares with ==, so a combined mode matches none of
        /// its cases there.
        /// </summary>
        public enum MODE
        {
            UnDefine = 1 << 16,
            Move = 1 << 17,
            Zoom = 1 << 18,
            Select = 1 << 19,
            Draw = 0xFFFF,
            DrawRect = 1 << 0,
            DrawLine = 1 << 1,
            DrawPoint = 1 << 2,
            DrawCircle = 1 << 3,
            DrawText = 1 << 4,
            DrawPolygon = 1 << 5
        };
        private MODE _mode = MODE.UnDefine;
        private CCoord Coord = new CCoord();
        private bool m_bAutoFit = false;
        private bool m_bIsDrawCross = false;
        /// <summary>
        /// Set only by a left press and cleared on left release; drag handling and the rubber-band
        /// preview depend on it.
        /// </summary>
        private bool mousePressed = false;
        private int mouseDownPosX = 0;
        private int mouseDownPosY = 0;
        /// <summary>
        /// Latest mouse position in control pixels, updated on every move, including moves with no
        /// button pressed.
        /// </summary>
        private int mouseTempPosX = 0;
        private int mouseTempPosY = 0;
        /// <summary>
        /// Stays set across clicks until the first vertex is clicked again or SetMode runs.
        /// </summary>
        private CPolygon2D CurPolygon = null;   //正在绘制的多边形

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bitmaps start at the size set by InitializeComponent; FlushCanvas replaces them whenever
        /// the background is rebuilt.
        /// </summary>
        public CDisplayCtrl()
        {
            InitializeComponent();
            ScreenBackBmp = new Bitmap(this.Width, this.Height);
            ScreenBmp = new Bitmap(this.Width, this.Height);
        }
        /// <summary>
        /// Changing mode drops any polygon in progress, so the next polygon click starts a new
        /// shape; the polygon already added stays in the list.
        /// </summary>
        public void SetMode(MODE mode)
        {
            _mode = mode;
            CurPolygon = null;
            this.Focus();
        }
        public delegate void ShapesChangedEventHandler(SHAPE_EVENT enEventType, CShape cShapeObj);
        [Description("当控件中图形发生变更时发生")]
        public event ShapesChangedEventHandler ShapeChangedEvent = null;

        /// <summary>
        /// Each value is a single bit, so values can be combined, as MouseUp does with Edited |
        /// Selected.
        /// </summary>
        public enum SHAPE_EVENT
        {
            UnDefine = 1 << 0,
            Added = 1 << 1,
            Deleted = 1 << 2,
            Edited = 1 << 3,
            Selected = 1 << 4
        }
        /// <summary>
        /// Takes ownership of the bitmap: the previous image is disposed, and this one will be on
        /// the next load or ClearImages. A new image with the same width and height keeps the
        /// current zoom and pan; any other size refits the image and reinitialises Coord.
        /// </summary>
        public void LoadImage(Bitmap image)
        {
            m_bCanvasChanged = (InputImage != null && InputImage.Width == image.Width && InputImage.Height == image.Height) ? false : true;
            if (InputImage != null) InputImage.Dispose();
            InputImage = image;
            m_bInputImageChanged = true;
            if (m_bCanvasChanged)
            {
                GetImageDisplaySize();
                Coord.Init(this.ClientRectangle, ImagePhySize, InputImage.Width, InputImage.Height);
            }
        }
        /// <summary>
        /// Same as the bitmap overload; a Bitmap loaded from a path keeps its file open until it is
        /// disposed.
        /// </summary>
        public void LoadImage(string strPath)
        {
            Bitmap image = new Bitmap(strPath);
            m_bCanvasChanged = (InputImage != null && InputImage.Width == image.Width && InputImage.Height == image.Height) ? false : true;
            if (InputImage != null) InputImage.Dispose();
            InputImage = image;
            m_bInputImageChanged = true;
            if (m_bCanvasChanged)
            {
                GetImageDisplaySize();
                Coord.Init(this.ClientRectangle, ImagePhySize, InputImage.Width, InputImage.Height);
            }
        }
        /// <summary>
        /// Shapes are accepted only while an image is loaded, and no Added event is raised for
        /// them.
        /// </summary>
        public void AddShape(CShape shape)
        {
            if (InputImage != null)
                ShapeList.Add(shape);
        }
        public void ClearImages()
        {
            if (InputImage != null) InputImage.Dispose();
            InputImage = null;
            m_bInputImageChanged = true;
            ClearShapes();
        }
        /// <summary>
        /// Raises Deleted for each shape before removing it, always from the front of the list, so
        /// handlers still find the shape in the list during the event.
        /// </summary>
        public void ClearShapes()
        {
            while (0 < ShapeList.Count)
            {
                ShapeChangedEvent?.Invoke(SHAPE_EVENT.Deleted, ShapeList[0]);
                ShapeList.RemoveAt(0);
            }
        }
        /// <summary>
        /// Raises Deleted even when the shape is not in the list, in which case Remove does
        /// nothing.
        /// </summary>
        public void DeleteShape(CShape shape)
        {
            ShapeChangedEvent?.Invoke(SHAPE_EVENT.Deleted, shape);
            ShapeList.Remove(shape);
        }
        public bool ContainsShape(CShape shape)
        {
            return ShapeList.Contains(shape);
        }
        private void GraphicSetUp(Graphics g)
        {
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
        }
        /// <summary>
        /// Passing false only clears the flag and keeps the current placement; passing true refits
        /// the image at once, and displayImpl refits again on every rebuild while the flag stays
        /// set.
        /// </summary>
        public void AutoFit(bool bIsAutoFit = true)
        {
            m_bAutoFit = bIsAutoFit;
            if (m_bAutoFit)
            {
                m_bCanvasChanged = true;
                GetImageDisplaySize();
                if (InputImage != null)
                    Coord.Init(this.ClientRectangle, ImagePhySize, InputImage.Width, InputImage.Height);
            }
        }
        public void DisplayCross(bool bIsDrawCross)
        {
            m_bIsDrawCross = bIsDrawCross;
        }
        /// <summary>
        /// Rendering order: rebuild the background if flagged, copy it into the frame, draw the
        /// drag preview in raw control pixels, draw the shapes through Coord, draw the cross, then
        /// copy the frame onto the control through CreateGraphics.
        /// </summary>
        private void displayImpl()
        {
            Graphics screenGraphics;
            Graphics graphics;

            // Rebuild path: new bitmaps at the current size, cleared to the back color, with the
            // image drawn into its placement rectangle. Without auto-fit, Init runs again with the
            // existing placement so the scales follow the current image size.
            if (m_bCanvasChanged || m_bInputImageChanged)
            {
                FlushCanvas(this.Width, this.Height);
                Graphics gDouble = Graphics.FromImage(ScreenBmp);
                Graphics g = Graphics.FromImage(ScreenBackBmp);
                GraphicSetUp(g);
                g.Clear(this.BackColor);
                if (InputImage != null)
                {
                    if (m_bAutoFit)
                    {
                        GetImageDisplaySize();
                        Coord.Init(this.ClientRectangle, ImagePhySize, InputImage.Width, InputImage.Height);
                    }
                    else Coord.Init(this.ClientRectangle, Coord.PhyRect(), InputImage.Width, InputImage.Height);

                    // The image is stretched to the placement rectangle, which is exactly where
                    // Coord's control-to-image mapping expects it.
                    g.DrawImage(InputImage, (float)Coord.PhyRect().Left(), (float)Coord.PhyRect().Top(), (float)Coord.PhyRect().Width(), (float)Coord.PhyRect().Height());
                }
                g.Dispose();

                GraphicSetUp(gDouble);
                gDouble.Clear(this.BackColor);
                gDouble.DrawImageUnscaled(ScreenBackBmp, 0, 0);
                m_bCanvasChanged = false;
                m_bInputImageChanged = false;
                gDouble.Dispose();
            }
            // Each frame starts from a fresh copy of the background, so previews and shapes from
            // the previous frame are overwritten.
            screenGraphics = Graphics.FromImage(ScreenBmp);
            screenGraphics.DrawImageUnscaled(ScreenBackBmp, 0, 0);
            GraphicSetUp(screenGraphics);


            if (mousePressed)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(Color.Red, 1.5f);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                pen.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                switch (_mode)
                {
                    case MODE.Select:
                        break;
                    case MODE.DrawRect:
                        // The four branches pass a positive width and height whatever the drag
                        // direction; e.g. press (100,100) and current (60,140) fall to the last
                        // branch, which draws at (60,100) with size 40×40. A zero width or height
                        // also ends up in that branch.
                        if (0 < mouseTempPosX - mouseDownPosX && 0 < mouseTempPosY - mouseDownPosY)
                            screenGraphics.DrawRectangle(pen, mouseDownPosX, mouseDownPosY, mouseTempPosX - mouseDownPosX, mouseTempPosY - mouseDownPosY);
                        else if (0 > mouseTempPosX - mouseDownPosX && 0 > mouseTempPosY - mouseDownPosY)
                            screenGraphics.DrawRectangle(pen, mouseTempPosX, mouseTempPosY, mouseDownPosX - mouseTempPosX, mouseDownPosY - mouseTempPosY);
                        else if (0 < mouseTempPosX - mouseDownPosX && 0 > mouseTempPosY - mouseDownPosY)
                            screenGraphics.DrawRectangle(pen, mouseDownPosX, mouseTempPosY, mouseTempPosX - mouseDownPosX, mouseDownPosY - mouseTempPosY);
                        else
                            screenGraphics.DrawRectangle(pen, mouseTempPosX, mouseDownPosY, mouseDownPosX - mouseTempPosX, mouseTempPosY - mouseDownPosY);

                        break;
                    case MODE.DrawLine:
                        screenGraphics.DrawLine(pen, mouseDownPosX, mouseDownPosY, mouseTempPosX, mouseTempPosY);
                        break;
                    case MODE.DrawPoint:
                        break;
                    case MODE.DrawCircle:
                        // The preview circle is centred on the press point with the drag distance
                        // as radius, the same rule MouseUp uses to build the circle.
                        double radius = System.Math.Sqrt((mouseTempPosX - mouseDownPosX) * (mouseTempPosX - mouseDownPosX) + (mouseTempPosY - mouseDownPosY) * (mouseTempPosY - mouseDownPosY));
                        screenGraphics.DrawEllipse(pen, (float)(mouseDownPosX - radius), (float)(mouseDownPosY - radius), (float)(radius + radius), (float)(System.Math.Abs(radius + radius)));
                        break;
                    case MODE.DrawPolygon:
                        break;
                    default:
                        break;
                }
                pen.Dispose();
            }

            foreach (CShape shape in ShapeList)
            {
                shape.Draw(screenGraphics, Coord);
            }

            // The cross lines pass through the center of the image rectangle and reach 30 control
            // pixels past its edges on each side.
            if (m_bIsDrawCross)
            {
                Pen pen = new Pen(Color.Red, 1.5f);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                double lineVertiStartCenterX = (Coord.PhyRect().Left() + Coord.PhyRect().Right()) / 2;
                double lineVertiStartY = Coord.PhyRect().Top() - 30;
                double lineVertiEndCenterX = (Coord.PhyRect().Left() + Coord.PhyRect().Right()) / 2;
                double lineVertiEndY = Coord.PhyRect().Bottom() + 30;
                screenGraphics.DrawLine(pen, (float)lineVertiStartCenterX, (float)lineVertiStartY, (float)lineVertiEndCenterX, (float)lineVertiEndY);

                double lineHoriStartX = Coord.PhyRect().Left() - 30;
                double lineHoriStartCenterY = (Coord.PhyRect().Top() + Coord.PhyRect().Bottom()) / 2;
                double lineHoriEndX = Coord.PhyRect().Right() + 30;
                double lineHoriEndCenterY = (Coord.PhyRect().Top() + Coord.PhyRect().Bottom()) / 2;
                screenGraphics.DrawLine(pen, (float)lineHoriStartX, (float)lineHoriStartCenterY, (float)lineHoriEndX, (float)lineHoriEndCenterY);
                pen.Dispose();
            }
            screenGraphics.Dispose();



            graphics = this.CreateGraphics();
            GraphicSetUp(graphics);
            graphics.DrawImageUnscaled(ScreenBmp, 0, 0);
            graphics.Dispose();
        }
        public enum REFRESH_MODE
        {
            Sync = 0,
            Async = 1
        }
        /// <summary>
        /// Sync renders immediately on the calling thread; Async, the default, queues the render on
        /// the control's thread and does nothing if the window handle does not exist yet.
        /// </summary>
        public void Display(REFRESH_MODE enRefreshMode = REFRESH_MODE.Async)
        {
            if (enRefreshMode == REFRESH_MODE.Sync) displayImpl();
            else if (this.IsHandleCreated) this.BeginInvoke(new Action(() => { displayImpl(); }));
        }
        /// <summary>
        /// A zero or negative size, as for a minimised window, keeps the old bitmaps instead of
        /// creating empty ones.
        /// </summary>
        private void FlushCanvas(int nWidth, int nHeight)
        {
            if (0 < nWidth && 0 < nHeight)
            {
                if (ScreenBmp != null) ScreenBmp.Dispose();
                if (ScreenBackBmp != null) ScreenBackBmp.Dispose();
                ScreenBmp = new Bitmap(nWidth, nHeight);
                ScreenBackBmp = new Bitmap(nWidth, nHeight);
            }
        }


        /// <summary>
        /// Records the press point for any button, but only the left button starts a drag. In any
        /// mode that includes Select, every shape is deselected and then the first one whose IsOver
        /// does not answer NO is selected, with Option keeping its tag; other modes simply deselect
        /// everything. With an empty list, Option keeps its previous value.
        /// </summary>
        private void CDisplayCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDownPosX = e.X;
            mouseDownPosY = e.Y;
            if (e.Button == MouseButtons.Left)
            {
                double dbMousePosX = mouseDownPosX;
                double dbMousePosY = mouseDownPosY;
                Coord.ViewToPhy(ref dbMousePosX, ref dbMousePosY);
                mousePressed = true;
                if ((_mode & MODE.Select) == MODE.Select)
                {
                    foreach (CShape shape in ShapeList)
                        shape.SetSelected(false);

                    foreach (CShape shape in ShapeList)
                    {
                        Option = shape.IsOver(dbMousePosX, dbMousePosY);
                        if ("NO" != Option)
                        {
                            shape.SetSelected(true);
                            ShapeChangedEvent?.Invoke(SHAPE_EVENT.Selected, shape);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (CShape shape in ShapeList)
                        shape.SetSelected(false);
                }
            }
        }
        /// <summary>
        /// The previous position is read before being overwritten, and both positions are converted
        /// to image coordinates, so the delta given to Move and Redim is in image pixels; panning
        /// uses the raw control-pixel delta instead.
        /// </summary>
        private void CDisplayCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            double dbLastX = mouseTempPosX;
            double dbLastY = mouseTempPosY;
            double dbLastPhyX = mouseTempPosX;
            double dbLastPhyY = mouseTempPosY;


            mouseTempPosX = e.X;
            mouseTempPosY = e.Y;

            double dbX2 = mouseTempPosX;
            double dbY2 = mouseTempPosY;

            Coord.ViewToPhy(ref dbX2, ref dbY2);
            Coord.ViewToPhy(ref dbLastPhyX, ref dbLastPhyY);
            if (e.Button == MouseButtons.Left)
            {
                if (mousePressed)
                {
                    // Only the first selected shape changes: C moves it, ROT rotates it toward the
                    // cursor, and any other tag goes to Redim as the handle name.
                    if ((_mode & MODE.Select) == MODE.Select)
                    {
                        foreach (CShape shape in ShapeList)
                        {
                            if (shape.Selected())
                            {
                                if ("C" == Option) shape.Move(dbX2 - dbLastPhyX, dbY2 - dbLastPhyY);
                                else if ("ROT" == Option) shape.Rotate(dbX2, dbY2);
                                else shape.Redim(dbX2 - dbLastPhyX, dbY2 - dbLastPhyY, Option);
                                Display();
                                break;
                            }
                        }
                    }
                    else if ((_mode & MODE.Move) == MODE.Move)
                    {
                        // Panning shifts the image rectangle; e.g. going from (200,150) to
                        // (210,145) moves it 10 right and 5 up. Auto-fit is switched off so the
                        // next rebuild keeps the pan.
                        m_bCanvasChanged = true;
                        m_bAutoFit = false;
                        Coord.Move(mouseTempPosX - dbLastX, mouseTempPosY - dbLastY);
                        Display();
                    }
                    else if ((_mode & MODE.Draw) > 0)
                    {
                        // Draw modes only need a repaint to update the rubber-band preview.
                        Display();
                    }


                }
            }
            else
            {
                // Hover: the first selected shape's tag sets the cursor and stays in Option,
                // unselected shapes are skipped, and the control repaints on every move.
                foreach (CShape shape in ShapeList)
                {
                    if (!shape.Selected()) continue;//不是selected状态的 不进行任何判断
                    Option = shape.IsOver(dbX2, dbY2);
                    switch (Option)
                    {
                        case "C":
                            this.Cursor = Cursors.Hand;
                            break;
                        case "NW":
                            this.Cursor = Cursors.SizeNWSE;
                            break;
                        case "N":
                            this.Cursor = Cursors.SizeNS;
                            break;
                        case "NE":
                            this.Cursor = Cursors.SizeNESW;
                            break;
                        case "E":
                            this.Cursor = Cursors.SizeWE;
                            break;
                        case "SE":
                            this.Cursor = Cursors.SizeNWSE;
                            break;
                        case "S":
                            this.Cursor = Cursors.SizeNS;
                            break;
                        case "SW":
                            this.Cursor = Cursors.SizeNESW;
                            break;
                        case "W":
                            this.Cursor = Cursors.SizeWE;
                            break;
                        case "ROT":
                            this.Cursor = Cursors.SizeAll;
                            break;
                        default:
                            this.Cursor = Cursors.Default;
                            break;
                    }
                    break;
                }
                Display();
            }
        }
        /// <summary>
        /// On left release, the press and release points are converted to image coordinates and the
        /// mode, compared exactly, decides what is created. Each new shape is marked selected,
        /// added, drawn, and only then announced with Added.
        /// </summary>
        private void CDisplayCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mousePressed = false;
                mouseTempPosX = e.X;
                mouseTempPosY = e.Y;
                double dbX1 = mouseDownPosX;
                double dbY1 = mouseDownPosY;
                double dbX2 = mouseTempPosX;
                double dbY2 = mouseTempPosY;
                Coord.ViewToPhy(ref dbX1, ref dbY1);
                Coord.ViewToPhy(ref dbX2, ref dbY2);
                switch (_mode)
                {
                    // Reports Edited | Selected for every selected shape whenever the press landed
                    // on something, even if the mouse never moved.
                    case MODE.Select:
                        if ("NO" != Option)
                        {
                            foreach (CShape shape in ShapeList)
                            {
                                if (shape.Selected())
                                    ShapeChangedEvent?.Invoke(SHAPE_EVENT.Edited | SHAPE_EVENT.Selected, shape);
                            }

                        }
                        break;
                    case MODE.DrawRect:
                        CRectangle2D rect = new CRectangle2D();
                        // Rectangle from its center, absolute size and angle 0; e.g. press (10,20)
                        // and release (50,80) give center (30,50) and size 40×60.
                        rect.Set((dbX1 + dbX2) / 2, (dbY1 + dbY2) / 2, System.Math.Abs(dbX2 - dbX1), System.Math.Abs(dbY2 - dbY1), 0d);
                        rect.SetSelected(true);
                        ShapeList.Add(rect);
                        Display();
                        ShapeChangedEvent?.Invoke(SHAPE_EVENT.Added, rect);
                        break;
                    case MODE.DrawLine:
                        CLine2D line = new CLine2D();
                        line.Set(dbX1, dbY1, dbX2, dbY2);
                        line.SetSelected(true);
                        ShapeList.Add(line);
                        Display();
                        ShapeChangedEvent?.Invoke(SHAPE_EVENT.Added, line);
                        break;
                    case MODE.DrawPoint:
                        // A point uses only the press position.
                        CPoint2D point = new CPoint2D();
                        point.Set(dbX1, dbY1);
                        point.SetSelected(true);
                        ShapeList.Add(point);
                        Display();
                        ShapeChangedEvent?.Invoke(SHAPE_EVENT.Added, point);
                        break;
                    case MODE.DrawCircle:
                        CCircle2D circle = new CCircle2D();
                        // Radius is the press-to-release distance; press (0,0) and release (3,4)
                        // give 5.
                        double radius = System.Math.Sqrt((dbX2 - dbX1) * (dbX2 - dbX1) + (dbY2 - dbY1) * (dbY2 - dbY1));
                        circle.Set(dbX1, dbY1, radius);
                        circle.SetSelected(true);
                        ShapeList.Add(circle);
                        Display();
                        ShapeChangedEvent?.Invoke(SHAPE_EVENT.Added, circle);
                        break;
                    case MODE.DrawText:
                        CText text = new CText();
                        // The text content comes from the control's own Text property.
                        text.Set(dbX1, dbY1, this.Text);
                        text.SetSelected(true);
                        ShapeList.Add(text);
                        Display();
                        ShapeChangedEvent?.Invoke(SHAPE_EVENT.Added, text);
                        break;
                    case MODE.DrawPolygon:
                        //点击第一个顶点则闭合多边形
                        if (CurPolygon != null && CurPolygon.PointList[0].Contains(dbX1, dbY1))
                        {
                            // Clicking inside the first vertex closes the polygon by dropping the
                            // reference; no vertex is added.
                            CurPolygon = null;
                            Display();
                            break;
                        }
                        // Any other click adds the press point as a vertex. The first click also
                        // creates the polygon, adds it to the list and raises Added, so later
                        // vertices raise no event.
                        bool bNewPolygon = (CurPolygon == null);
                        if (bNewPolygon)
                        {
                            CurPolygon = new CPolygon2D();
                            CurPolygon.SetSelected(true);
                            ShapeList.Add(CurPolygon);
                        }
                        CurPolygon.Add(dbX1, dbY1);
                        Display();
                        if (bNewPolygon) ShapeChangedEvent?.Invoke(SHAPE_EVENT.Added, CurPolygon);
                        break;
                    default:
                        break;
                }
            }
        }
        private void CDisplayCtrl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Zooming needs the Zoom bit, the cursor inside the client area and a loaded image.
            // Wheel up scales the image rectangle by 1.1 about the cursor and wheel down by 0.9;
            // e.g. cursor x 100 and left edge 0 give a new left edge of 100 + 1.1 × (0 − 100) =
            // −10.
            if ((_mode & MODE.Zoom) == MODE.Zoom && this.ClientRectangle.Contains(e.X, e.Y) && InputImage != null)
            {
                m_bAutoFit = false;
                m_bCanvasChanged = true;
                double scale = (e.Delta > 0) ? 1.1 : 0.9;
                Coord.Zoom(scale, e.Location);
                Display();
            }
        }
        /// <summary>
        /// Any resize turns auto-fit back on, so zoom and pan are discarded and the image is
        /// refitted.
        /// </summary>
        private void CDisplayCtrl_SizeChanged(object sender, EventArgs e)
        {
            m_bCanvasChanged = true;
            m_bAutoFit = true;
            Display();
        }
        /// <summary>
        /// Fits the image inside the control with its aspect ratio kept and centres it along the
        /// axis that has room to spare. The axis with the larger image-to-control ratio limits the
        /// size; e.g. a 1000×500 image in a 500×500 control gives ratios 2 and 1, width 500, height
        /// 250 and a top offset of (500 − 250) / 2 = 125.
        /// </summary>
        private void GetImageDisplaySize()
        {
            if (InputImage == null) return;
            float ratio_width = (float)InputImage.Width / this.Width;
            float ratio_height = (float)InputImage.Height / this.Height;
            float out_width = 0, out_height = 0, out_x = 0, out_y = 0;
            if (ratio_height >= ratio_width)
            {
                out_height = InputImage.Height / ratio_height;
                out_width = out_height / InputImage.Height * InputImage.Width;
                out_x = this.Width - 1 / ratio_height * InputImage.Width;
                out_x /= 2;
            }
            else
            {
                out_width = InputImage.Width / ratio_width;
                out_height = out_width / InputImage.Width * InputImage.Height;
                out_y = this.Height - 1 / ratio_width * InputImage.Height;
                out_y /= 2;
            }
            ImagePhySize.Set(out_x, out_x + out_width, out_y, out_y + out_height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets the initial size the constructor uses for its bitmaps and wires the size and mouse
        /// handlers that drive all interaction.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Name = "CDisplayCtrl";
            this.Size = new System.Drawing.Size(635, 418);
            this.SizeChanged += new System.EventHandler(this.CDisplayCtrl_SizeChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CDisplayCtrl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CDisplayCtrl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CDisplayCtrl_MouseUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.CDisplayCtrl_MouseWheel);
            this.ResumeLayout(false);

        }
    }
}
