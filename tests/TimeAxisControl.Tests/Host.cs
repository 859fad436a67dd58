using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeAxisControl.Tests
{
    /// <summary>
    /// A form holding a TimeAxisView, shown as a host shows it. The mouse and drag and drop reach
    /// the controls through their own protected handlers.
    /// </summary>
    sealed class Host : IDisposable
    {
        public Form Form { get; }
        public TimeAxisView View { get; }
        /// <summary>
        /// The panel that holds the clips and takes drops.
        /// </summary>
        public Control Tracks { get; }

        public Host()
        {
            this.Form = new Form { ClientSize = new Size(760, 240) };
            this.View = new TimeAxisView { Width = 760 };
            this.Form.Controls.Add(this.View);
            this.Tracks = (Control)typeof(TimeAxisView).GetField("panItems", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.View);
            this.Form.Show();
            Application.DoEvents();
        }

        public TimeAxisViewItem Add(Timelines track, int width, int left = 0)
        {
            var item = new TimeAxisViewItem { Left = left, Width = width };
            Assert.True(this.View.AddItem(item, track, -1));
            return item;
        }

        public static void Invoke(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        public static MouseEventArgs At(int x, int y = 10)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        /// <summary>
        /// Presses at fromX, moves through each of toX and releases at the last, all at y 10 in the
        /// control's own coordinates.
        /// </summary>
        public static void Drag(Control control, int fromX, params int[] toX)
        {
            Invoke(control, "OnMouseDown", At(fromX));
            foreach (var x in toX)
            {
                Invoke(control, "OnMouseMove", At(x));
            }
            Invoke(control, "OnMouseUp", At(toX[toX.Length - 1]));
        }

        /// <summary>
        /// Drags data over the tracks panel to a point in its coordinates and drops it there when
        /// the panel accepts it; returns the effect the panel set.
        /// </summary>
        public DragDropEffects Drop(object data, Point point)
        {
            var screen = this.Tracks.PointToScreen(point);
            var e = new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
            Invoke(this.Tracks, "OnDragEnter", e);
            Invoke(this.Tracks, "OnDragOver", e);
            if (e.Effect != DragDropEffects.None)
            {
                Invoke(this.Tracks, "OnDragDrop", e);
            }
            return e.Effect;
        }

        /// <summary>
        /// Paints a control into a new bitmap through its OnPaint.
        /// </summary>
        public static Bitmap Paint(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(bitmap))
            {
                Invoke(control, "OnPaint", new PaintEventArgs(g, new Rectangle(Point.Empty, control.Size)));
            }
            return bitmap;
        }

        public void Dispose()
        {
            this.Form.Dispose();
        }
    }
}
