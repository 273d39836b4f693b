/*
 * Hosts a display control with a mode drop-down and text box above it: the drop-down's choice sets
 * the display's mode, the text box's contents become its Text, and each shape-change event is
 * printed to the console.
 */
using System;
using System.Windows.Forms;

namespace BraviZo
{
    //示例宿主：加载第一个参数指定的图像，选择模式并输出图形变更事件
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Form form = new Form();
            form.Size = new System.Drawing.Size(800, 600);

            CDisplayCtrl display = new CDisplayCtrl();
            display.Dock = DockStyle.Fill;
            display.Paint += (sender, e) => display.Display();
            display.ShapeChangedEvent += (enEventType, shape) =>
                Console.WriteLine("{0} {1} {2} {3} {4} {5}", enEventType, shape.ShapeType, shape.X1, shape.Y1, shape.X2, shape.Y2);

            ComboBox modeBox = new ComboBox();
            modeBox.Dock = DockStyle.Top;
            modeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            modeBox.DataSource = Enum.GetValues(typeof(CDisplayCtrl.MODE));
            modeBox.SelectedIndexChanged += (sender, e) => display.SetMode((CDisplayCtrl.MODE)modeBox.SelectedItem);

            TextBox textBox = new TextBox();
            textBox.Dock = DockStyle.Top;
            textBox.TextChanged += (sender, e) => display.Text = textBox.Text;

            // The Fill control is added first so that the two Top-docked controls take their
            // strips before it fills the rest; the text box, added last, sits topmost.
            form.Controls.Add(display);
            form.Controls.Add(modeBox);
            form.Controls.Add(textBox);
            form.Shown += (sender, e) =>
            {
                // An image is loaded only when a path argument is given; Display runs either way.
                if (args.Length > 0) display.LoadImage(args[0]);
                display.Display();
            };
            Application.Run(form);
        }
    }
}
