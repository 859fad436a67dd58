using System;
using System.Drawing;
using System.Linq;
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
        private readonly Form _form;
        public TimeAxisView View { get; }
        /// <summary>
        /// The panel that holds the clips and takes drops.
        /// </summary>
        public Control Tracks { get; }

        public Host()
        {
            this._form = new Form { ClientSize = new Size(760, 240) };
            this.View = new TimeAxisView { Width = 760 };
            this._form.Controls.Add(this.View);
            this.Tracks = (Control)typeof(TimeAxisView).GetField("panItems", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.View);
            this._form.Show();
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
        /// Presses at fromX and moves to toX, at y 10 in the control's own coordinates, then
        /// releases there unless told not to.
        /// </summary>
        public static void Drag(Control control, int fromX, int toX, bool release = true)
        {
            Invoke(control, "OnMouseDown", At(fromX));
            Invoke(control, "OnMouseMove", At(toX));
            if (release)
            {
                Invoke(control, "OnMouseUp", At(toX));
            }
        }

        /// <summary>
        /// Whether the frame that previews a stretch, a move or a drop is shown.
        /// </summary>
        public bool FrameShown
        {
            get { return this.Tracks.Controls.OfType<Panel>().All(p => p.Visible); }
        }

        /// <summary>
        /// Drags data over the tracks panel to a point in its coordinates; the panel sets the
        /// effect it accepts.
        /// </summary>
        public DragEventArgs DragOver(object data, Point point)
        {
            var screen = this.Tracks.PointToScreen(point);
            var e = new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
            Invoke(this.Tracks, "OnDragEnter", e);
            Invoke(this.Tracks, "OnDragOver", e);
            return e;
        }

        /// <summary>
        /// Drags data to a point of the tracks panel and drops it there when the panel accepts
        /// it; returns the effect the panel set.
        /// </summary>
        public DragDropEffects Drop(object data, Point point)
        {
            var e = this.DragOver(data, point);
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
            this._form.Dispose();
        }
    }
}
