/*
 * Checks the finer rules the view's jobs follow: where an added, dropped, moved or stretched clip
 * lands on each kind of track, which clip is selected after a delete, and what the history records
 * and restores. Each fact builds a Host, lays out clips at known pixel positions and works out the
 * expected Left and Width from those.
 */
using System.Drawing;
using System.Linq;
using TimeAxisControl.OperationHistory;
using Xunit;

namespace TimeAxisControl.Tests
{
    /// <summary>
    /// The rules the jobs rest on: where a clip lands, what is selected, what is recorded.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void AClipBroughtBackByUndoIsMovedAndStretchedOnce()
        {
            using (var host = new Host())
            {
                var view = host.View;
                view.CanMoveItem = true;
                var a = host.Add(Timelines.Video, 100);
                var b = host.Add(Timelines.Video, 100);
                // a is deleted and recorded at index 0, then restored by Back, so the drags below
                // work on a clip that undo brought back.
                view.DeleteItem(a);
                view.AddDeleteRecord(a, 0, null);
                view.ControlHistory.Back();
                int moved = 0, recorded = 0;
                view.ItemMoved += (s, e) => moved++;
                view.AddRecorded += (s, e) => recorded++;
                // x 250 lies past b, which ends at 200, so a moves behind b; ItemMoved is raised
                // once.
                Host.Drag(a, 50, 250);
                Assert.Equal(new[] { b, a }, view.VideoItems);
                Assert.Equal(1, moved);
                Host.Drag(a, 98, 118);
                // The edge drag of 20 pixels from x 98 stretches a from 100 to 120; the move and
                // the stretch each leave one record.
                Assert.Equal(120, a.Width);
                Assert.Equal(2, recorded);
                view.ControlHistory.Back();
                // Two Backs undo the stretch and then the move.
                view.ControlHistory.Back();
                Assert.Equal(new[] { a, b }, view.VideoItems);
                Assert.Equal(100, a.Width);
            }
        }

        [Fact]
        public void TheSelectionAfterADeleteIsThePreviousClipElseTheLastElseAnotherTracksFirst()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var v0 = host.Add(Timelines.Video, 100);
                var v1 = host.Add(Timelines.Video, 100);
                var i0 = host.Add(Timelines.Image, 50, 0);
                var i1 = host.Add(Timelines.Image, 50, 100);
                view.SelectedItem = v1;
                view.DeleteItem();
                // v1 has a previous clip, v0, which becomes selected.
                Assert.Same(v0, view.SelectedItem);
                var v2 = host.Add(Timelines.Video, 100);
                view.SelectedItem = v0;
                view.DeleteItem();
                // v0 was first, so the selection goes to the track's last clip, v2.
                Assert.Same(v2, view.SelectedItem);
                view.DeleteItem();
                // The video track is now empty, so the selection moves to the image track's first
                // clip.
                Assert.Same(i0, view.SelectedItem);
                view.DeleteItem();
                Assert.Same(i1, view.SelectedItem);
                view.DeleteItem();
                Assert.Null(view.SelectedItem);
                // With nothing selected, DeleteItem removes nothing and returns null.
                Assert.Null(view.DeleteItem());
            }
        }

        [Fact]
        public void AddItemAppendsOnANegativeVideoIndexOrMinusOneElsewhereAndRefusesOtherIndexes()
        {
            using (var host = new Host())
            {
                var view = host.View;
                host.Add(Timelines.Video, 100);
                var appended = new TimeAxisViewItem { Width = 50 };
                // On the video track any negative index appends, here after the 100-wide clip, at
                // 100.
                Assert.True(view.AddItem(appended, Timelines.Video, -5));
                Assert.Same(appended, view.VideoItems.Last());
                Assert.Equal(100, appended.Left);
                // An index beyond the list is refused, and on other tracks only -1 appends, so -2
                // is refused too.
                Assert.False(view.AddItem(new TimeAxisViewItem(), Timelines.Video, 5));
                Assert.False(view.AddItem(new TimeAxisViewItem(), Timelines.Image, -2));
                Assert.Equal(2, view.Items.Count);
                Assert.Empty(view.ImageItems);
            }
        }

        [Fact]
        public void ADeleteRecordOfTheLastClipStoresMinusOneAndUndoAppendsIt()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var a = host.Add(Timelines.Text, 50, 0);
                var b = host.Add(Timelines.Text, 50, 100);
                view.DeleteItem(b);
                view.AddDeleteRecord(b, 1, null);
                // b was last on its track, so the record stores -1, and Back appends b rather than
                // inserting it at an index.
                Assert.Equal(-1, view.ControlHistory.GetNextBackInfo().OperationIndex);
                view.ControlHistory.Back();
                Assert.Equal(new[] { a, b }, view.TextItems);
            }
        }

        [Fact]
        public void AClipDroppedOnAnImageTextOrAudioTrackFitsTheGap()
        {
            using (var host = new Host())
            {
                var view = host.View;
                view.CanDragDrop = true;
                foreach (var track in new[] { Timelines.Image, Timelines.Text, Timelines.Audio })
                {
                    // Each track gets clips at 0 to 100 and 180 to 280, which leaves an 80-pixel
                    // gap from 100 to 180.
                    host.Add(track, 100, 0);
                    host.Add(track, 100, 180);
                }
                // Over the left half of a clip, a narrow clip ends where that clip starts.
                var narrow = new TimeAxisViewItem { Width = 50, Group = Timelines.All };
                host.Drop(narrow, new Point(190, view.ImageRectangle.Top + 10));
                // x 190 is on the left half of the clip from 180 to 230, so the 50-wide clip ends
                // at 180 and starts at 130.
                Assert.Equal(130, narrow.Left);
                Assert.Equal(50, narrow.Width);
                // A wide one starts at the gap and is cut to it.
                var wide = new TimeAxisViewItem { Width = 120, Group = Timelines.All };
                host.Drop(wide, new Point(190, view.TextRectangle.Top + 10));
                Assert.Equal(100, wide.Left);
                // 120 doesn't fit the 80-pixel gap, so the clip starts at 100 and is cut to 80.
                Assert.Equal(80, wide.Width);
                // Over the right half of a clip, it takes the next gap.
                var right = new TimeAxisViewItem { Width = 50, Group = Timelines.All };
                // x 80 is on the right half of the first clip, from 50 to 100.
                host.Drop(right, new Point(80, view.MusicRectangle.Top + 10));
                Assert.Equal(100, right.Left);
                Assert.Equal(new[] { 0, 100, 180 }, view.AudioItems.Select(i => i.Left));
            }
        }

        [Fact]
        public void AClipDroppedOnTheRightHalfOfAVideoClipWithATransitionGoesJustAfterIt()
        {
            using (var host = new Host())
            {
                var view = host.View;
                view.CanDragDrop = true;
                var a = host.Add(Timelines.Video, 100);
                var b = host.Add(Timelines.Video, 100);
                var c = host.Add(Timelines.Video, 100);
                // The 20-pixel transition on b pulls c from 200 to 180.
                b.Tramsition = new TramsitionData { VideoTimeLength = 20 * view.TimeProportion };
                var dropped = new TimeAxisViewItem { Width = 50, Group = Timelines.All };
                host.Drop(dropped, new Point(170, view.VideoRectangle.Top + 10));
                // x 170 is on b's right half, from 150 to 200, so the clip is placed right after b
                // at 180, where c was, and c follows it.
                Assert.Equal(180, dropped.Left);
                Assert.Equal(new[] { a, b, dropped, c }, view.VideoItems);
            }
        }

        [Fact]
        public void AClipMovedOnAnImageTrackStopsAtItsNeighbourOrTakesTheGapBeforeTheClipUnderThePointer()
        {
            using (var host = new Host())
            {
                var view = host.View;
                view.CanMoveItem = true;
                var a = host.Add(Timelines.Image, 50, 0);
                var b = host.Add(Timelines.Image, 50, 100);
                var c = host.Add(Timelines.Image, 50, 300);
                Host.Drag(a, 10, 90);
                // Moving by 80 would overlap b at 100, so a stops at 50, where its right edge
                // meets b.
                Assert.Equal(50, a.Left);
                Host.Drag(a, 10, 255);
                // The pointer lands on c, which starts at 300, so a takes the gap before c, 300 -
                // 50 = 250, and the list is sorted again.
                Assert.Equal(250, a.Left);
                Assert.Equal(new[] { b, a, c }, view.ImageItems);
                Assert.Equal(OperationMode.Move, view.ControlHistory.GetNextBackInfo().OperationMode);
                view.ControlHistory.Back();
                Assert.Equal(50, a.Left);
            }
        }

        [Fact]
        public void AnAudioClipStretchStopsAtItsNeighbours()
        {
            using (var host = new Host())
            {
                var a = host.Add(Timelines.Audio, 100, 0);
                var b = host.Add(Timelines.Audio, 100, 150);
                var c = host.Add(Timelines.Audio, 100, 400);
                Host.Drag(a, 98, 198);
                // Stretching by 100 would reach 200, so a stops at b's start, 150.
                Assert.Equal(150, a.Width);
                Host.Drag(c, 1, -199);
                // The left edge, dragged to 200, stops at b's end, 250, and the width becomes 500
                // - 250 = 250; b doesn't move.
                Assert.Equal(250, c.Left);
                Assert.Equal(250, c.Width);
                Assert.Equal(150, b.Left);
            }
        }
    }
}
