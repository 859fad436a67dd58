/*
 * Builds a window that shows a TimeAxisView with sample clips on the video, image, text and audio
 * tracks and a transition on the first video clip. A row of buttons along the top drives the
 * view's undo history, deletes the selected clip, or starts a drag of a new clip or a new
 * transition that the view can take as a drop. The setup history is cleared before the form runs,
 * so Undo can't take the sample clips away.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TimeAxisControl;

namespace TimeAxisExample
{
    /// <summary>
    /// A short host of TimeAxisView: clips on the four tracks, a transition, Undo, Redo and Delete
    /// buttons, and two drag sources for a new clip and a new transition.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Transition length in pixels at the view's TimeProportion.
        /// </summary>
        private const int TramsitionPixels = 20;

        [STAThread]
        static void Main()
        {
            var form = new Form { Text = "TimeAxisControl example", ClientSize = new Size(760, 267) };
            // The view sits 40 pixels down, under the button row that AddButton lays out at y 8.
            var view = new TimeAxisView { Location = new Point(0, 40), Width = 760, CanMoveItem = true, CanDragDrop = true };
            form.Controls.Add(view);

            // Index -1 appends, so the three clips are packed end to end at 0, 160 and 280 before
            // the transition is set.
            foreach (var width in new[] { 160, 120, 140 })
            {
                // The count is read before AddItem runs, so the clips are named 1, 2 and 3.
                view.AddItem(new TimeAxisViewItem { Text = "Video clip " + (view.VideoItems.Count + 1), Width = width }, Timelines.Video, -1);
            }
            view.AddItem(new TimeAxisViewItem { Text = "Picture", Left = 40, Width = 110 }, Timelines.Image, -1);
            view.AddItem(new TimeAxisViewItem { Text = "Title", Left = 20, Width = 90 }, Timelines.Text, -1);
            view.AddItem(new TimeAxisViewItem { Text = "Subtitle", Left = 180, Width = 90 }, Timelines.Text, -1);
            view.AddItem(new TimeAxisViewItem { Text = "Music", Left = 0, Width = 300 }, Timelines.Audio, -1);
            var first = view.VideoItems[0];
            // A 20-pixel transition pulls the second clip 20 pixels into the first, from 160 to
            // 140, and every later clip moves with it.
            first.Tramsition = NewTramsition(view);
            // Adding clips and setting the transition each push a record, and this drops them all.
            view.ControlHistory.ClearRecord();

            var x = 0;
            AddButton(form, "Undo", ref x).Click += (s, e) => view.ControlHistory.Back();
            AddButton(form, "Redo", ref x).Click += (s, e) => view.ControlHistory.Forward();
            AddButton(form, "Delete", ref x).Click += (s, e) =>
            {
                var item = view.SelectedItem;
                if (item == null) return;
                // The index has to be read before DeleteItem, because afterwards the clip is no
                // longer in its track's list.
                var index = view.GetArrayByTimeLine(item.Group).IndexOf(item);
                // DeleteItem doesn't record anything itself, so the delete is recorded here, and
                // only when DeleteItem returned the clip.
                if (view.DeleteItem(item) != null) view.AddDeleteRecord(item, index, null);
            };
            AddButton(form, "Drag a new clip", ref x).MouseDown += (s, e) =>
                ((Control)s).DoDragDrop(new TimeAxisViewItem { Text = "New clip", Width = 100, Group = Timelines.All }, DragDropEffects.Copy);
            AddButton(form, "Drag a transition", ref x).MouseDown += (s, e) =>
                ((Control)s).DoDragDrop(NewTramsition(view), DragDropEffects.Copy);

            Application.Run(form);
        }

        private static TramsitionData NewTramsition(TimeAxisView view)
        {
            var thumbnail = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(thumbnail))
            {
                g.Clear(Color.MediumPurple);
            }
            // VideoTimeLength is in time units, so the pixel width is multiplied by the current
            // TimeProportion; at a later zoom the transition covers a different number of pixels.
            return new TramsitionData { VideoTimeLength = TramsitionPixels * view.TimeProportion, ThumbnailImage = thumbnail };
        }

        private static Control AddButton(Form form, string text, ref int x)
        {
            // Each button starts 8 pixels to the right of the previous one.
            var button = new System.Windows.Forms.Button { Text = text, Location = new Point(x + 8, 8), AutoSize = true };
            form.Controls.Add(button);
            // x moves to this button's right edge, and the caller's next AddButton call places its
            // button from there.
            x = button.Right;
            return button;
        }
    }
}
