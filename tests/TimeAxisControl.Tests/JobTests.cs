/*
 * Runs one fact for each job TimeAxisView offers: painting, adding, deleting, selecting,
 * stretching, moving, transitions, drag and drop, the time cursor, zoom, undo and redo, splitting,
 * the mute button and clip drawing. Every fact creates its own Host, adds clips through Host.Add
 * and drives the mouse or drag and drop through the controls' protected handlers. It then checks
 * clip lists, Left and Width values, raised events, history records or painted pixels. Positions
 * are pixels of the tracks panel, and time values are those pixels multiplied by TimeProportion.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using TimeAxisControl.OperationHistory;
using Xunit;

namespace TimeAxisControl.Tests
{
    /// <summary>
    /// One short test for each job the control offers, through the control as a host joins it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The time cursor's line, the one-pixel panel beside the tracks.
        /// </summary>
        private static Control CursorLine(TimeAxisView view)
        {
            // Single throws if no 1-pixel-wide panel or more than one is found, so a change to the
            // layout fails the fact here rather than giving a wrong line.
            return view.Controls.OfType<DoubleBufferPanel>().Single(p => p.Width == 1);
        }

        /// <summary>
        /// Counts near-white pixels, those whose R+G+B exceeds 600 out of a possible 765, in the
        /// half-open rectangle from left to right and from top to bottom.
        /// </summary>
        private static int BrightPixels(Bitmap bitmap, int left, int right, int top, int bottom)
        {
            int count = 0;
            for (int x = left; x < right; x++)
            {
                for (int y = top; y < bottom; y++)
                {
                    var p = bitmap.GetPixel(x, y);
                    if (p.R + p.G + p.B > 600) count++;
                }
            }
            return count;
        }

        [Fact]
        public void OpenedControlDrawsRulerLeftPanelMuteButtonAndCursor()
        {
            using (var host = new Host())
            using (var bitmap = Host.Paint(host.View))
            {
                var view = host.View;
                int edit = view.ViewEditLeftWidth;
                // ViewEditLeftWidth is the x where the tracks begin, and the ruler there is
                // painted with the header image.
                Assert.Equal(view.ViewHeaderBackImage.GetPixel(0, 0), bitmap.GetPixel(edit + 30, 12));
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(edit + 20, 1).ToArgb());
                // A label stands by the tenth tick, none by the fifth.
                Assert.True(BrightPixels(bitmap, edit + 170, edit + 225, 5, 16) > 20);
                Assert.Equal(0, BrightPixels(bitmap, edit + 60, edit + 95, 5, 16));
                var leftPanel = view.ViewLeftBackImage.GetPixel(0, 0);
                // The left panel's background shows at (10, 150), but not at (25, 66), where the
                // mute button is drawn.
                Assert.Equal(leftPanel, bitmap.GetPixel(10, 150));
                Assert.NotEqual(leftPanel, bitmap.GetPixel(25, 66));
                Assert.NotEqual(view.ViewHeaderBackImage.GetPixel(0, 0), bitmap.GetPixel(edit, 12));
                Assert.True(CursorLine(view).Visible);
                // With NowTimeScale at 0 the cursor line sits one pixel left of the tracks, since
                // its Left is edit plus cursor pixels minus 1.
                Assert.Equal(edit - 1, CursorLine(view).Left);
            }
        }

        [Fact]
        public void AddItemPacksVideoClipsAndSelectsAndRecordsTheNewClip()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var first = host.Add(Timelines.Video, 120);
                var third = host.Add(Timelines.Video, 80);
                // Video clips are packed: the second added clip starts where the 120-pixel first
                // one ends.
                Assert.Equal(first.Left + first.Width, third.Left);
                first.Tramsition = new TramsitionData { VideoTimeLength = 20 * view.TimeProportion };
                var second = new TimeAxisViewItem { Width = 50 };
                Assert.True(view.AddItem(second, Timelines.Video, 1));
                Assert.Equal(new[] { first, second, third }, view.VideoItems);
                // Index 1 inserts between first and third, and the 20-pixel transition pulls the
                // new clip to 120 - 20 = 100; the third clip then follows at 100 + 50 = 150.
                Assert.Equal(100, second.Left);
                Assert.Equal(150, third.Left);
                var image = host.Add(Timelines.Image, 60, 300);
                // Clips on the image track keep the Left they were given instead of being packed.
                Assert.Equal(300, image.Left);
                Assert.Same(image, view.SelectedItem);
                // GetNextBackInfo shows the record that Back would undo without removing it;
                // AddItem has pushed an Add record for the new clip and selected that clip.
                var record = view.ControlHistory.GetNextBackInfo();
                Assert.Equal(OperationMode.Add, record.OperationMode);
                Assert.Same(image, record.OperationItem);
            }
        }

        [Fact]
        public void AddRangeSortsEachTrackAndCallsBackOncePerClip()
        {
            using (var host = new Host())
            {
                var late = new TimeAxisViewItem { Group = Timelines.Image, Left = 200, Width = 50 };
                var early = new TimeAxisViewItem { Group = Timelines.Image, Left = 10, Width = 50 };
                var video = new TimeAxisViewItem { Group = Timelines.Video, Width = 80 };
                int calls = 0;
                // The input is unsorted and mixes tracks, and the callback runs once per clip, so
                // three times here.
                host.View.AddRange(new[] { late, video, early }, () => calls++);
                Assert.Equal(3, calls);
                // Each track's list is sorted by Left, so early comes before late whatever the
                // input order.
                Assert.Equal(new[] { early, late }, host.View.ImageItems);
                Assert.Equal(new[] { video }, host.View.VideoItems);
                Assert.Equal(3, host.View.Items.Count);
                Assert.Same(host.Tracks, early.Parent);
            }
        }

        [Fact]
        public void DeletingTheSelectedClipClosesUpAndKeepsTheProgramRunning()
        {
            using (var host = new Host())
            {
                var view = host.View;
                Exception thrown = null;
                ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
                // WinForms reports exceptions from handlers that run during DoEvents through
                // ThreadException, so a failure in deferred work is caught in thrown instead of
                // ending the run.
                Application.ThreadException += handler;
                try
                {
                    var a = host.Add(Timelines.Video, 100);
                    var b = host.Add(Timelines.Video, 100);
                    var c = host.Add(Timelines.Video, 100);
                    int deleted = 0;
                    view.ItemDeleted += (s, e) => deleted++;
                    Application.DoEvents();
                    // A press and release at x 50 selects b, so the DeleteItem call with no
                    // argument below removes b.
                    Host.Invoke(b, "OnMouseDown", Host.At(50));
                    Host.Invoke(b, "OnMouseUp", Host.At(50));
                    Assert.Same(b, view.DeleteItem());
                    // Index 1 is b's place before the delete, and Back reinserts b there.
                    view.AddDeleteRecord(b, 1, null);
                    Application.DoEvents();
                    Assert.Null(thrown);
                    Assert.Equal(new[] { a, c }, view.VideoItems);
                    // c closes the gap and moves from 200 to 100, and the selection falls back to
                    // the clip before b.
                    Assert.Equal(100, c.Left);
                    Assert.Null(b.Parent);
                    Assert.Same(a, view.SelectedItem);
                    Assert.Equal(1, deleted);
                    // A clip that is no longer in the view isn't deleted again, and the call
                    // returns null.
                    Assert.Null(view.DeleteItem(b));
                    view.ControlHistory.Back();
                    Application.DoEvents();
                    Assert.Equal(new[] { a, b, c }, view.VideoItems);
                    Assert.Equal(200, c.Left);
                    // Undoing an add takes an on-screen clip away as well.
                    view.ControlHistory.ClearRecord();
                    var d = host.Add(Timelines.Video, 100);
                    Application.DoEvents();
                    view.ControlHistory.Back();
                    Application.DoEvents();
                    Assert.Null(thrown);
                    Assert.DoesNotContain(d, view.VideoItems);
                }
                finally
                {
                    Application.ThreadException -= handler;
                }
            }
        }

        [Fact]
        public void RemoveAllClearsTheTimeline()
        {
            using (var host = new Host())
            {
                host.Add(Timelines.Video, 100);
                host.Add(Timelines.Audio, 50, 10);
                host.View.RemoveAll();
                Assert.Empty(host.View.Items);
                Assert.Empty(host.View.VideoItems);
                Assert.Empty(host.View.AudioItems);
                // RemoveAll empties the lists and also removes every clip control from the tracks
                // panel.
                Assert.DoesNotContain(host.Tracks.Controls.Cast<Control>(), c => c is TimeAxisViewItem);
            }
        }

        [Fact]
        public void ClickingAClipSelectsItUnlessSelectionIsOff()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var a = host.Add(Timelines.Video, 100);
                var b = host.Add(Timelines.Video, 100);
                object sender = null;
                view.SelectedChanged += (s, e) => sender = s;
                Host.Invoke(a, "OnMouseDown", Host.At(50));
                Host.Invoke(a, "OnMouseUp", Host.At(50));
                Assert.Same(a, view.SelectedItem);
                Assert.True(a.Selected);
                Assert.False(b.Selected);
                // SelectedChanged is raised with the clicked clip as its sender.
                Assert.Same(a, sender);
                view.CanSelectSubItem = false;
                // Turning CanSelectSubItem off clears the selection it already holds.
                Assert.Null(view.SelectedItem);
                Host.Invoke(b, "OnMouseDown", Host.At(50));
                Host.Invoke(b, "OnMouseUp", Host.At(50));
                Assert.Null(view.SelectedItem);
                Assert.False(b.Selected);
                // A clip on no timeline is selected by a click as well.
                var loose = new TimeAxisViewItem();
                Host.Invoke(loose, "OnMouseDown", Host.At(50));
                // A press alone selects the clip, with no release needed.
                Assert.True(loose.Selected);
            }
        }

        [Fact]
        public void DraggingAVideoClipsRightEdgeStretchesItAndShiftsLaterClips()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var a = host.Add(Timelines.Video, 100);
                var b = host.Add(Timelines.Video, 100);
                int tensiling = 0;
                TensileEventArgs tensiled = null;
                view.Tensiling += (s, e) => tensiling++;
                view.Tensiled += (s, e) => tensiled = e;
                // x 98 is 2 pixels inside the right edge of a 100-wide clip, which starts a
                // stretch; without the release only the frame shows the new size and the width
                // doesn't change yet.
                Host.Drag(a, 98, 128, false);
                Assert.True(host.FrameShown);
                Assert.Equal(100, a.Width);
                Host.Invoke(a, "OnMouseUp", Host.At(128));
                Assert.False(host.FrameShown);
                // On release the width grows by the 30 pixels dragged, and b, packed behind it,
                // moves to 130.
                Assert.Equal(130, a.Width);
                Assert.Equal(130, b.Left);
                // Tensiling is raised once, for the one move, and Tensiled reports the 30-pixel
                // change.
                Assert.Equal(1, tensiling);
                Assert.Equal(30, tensiled.ChangeWidth);
                Assert.Equal(OperationMode.Tensile, view.ControlHistory.GetNextBackInfo().OperationMode);
                view.ControlHistory.Back();
                Assert.Equal(100, a.Width);
                Assert.Equal(100, b.Left);
                view.CanTensile = false;
                // With CanTensile off the same edge drag leaves the width alone.
                Host.Drag(a, 98, 128);
                Assert.Equal(100, a.Width);
            }
        }

        [Fact]
        public void DraggingAVideoClipPastTheLastMovesItToTheEnd()
        {
            using (var host = new Host())
            {
                var view = host.View;
                view.CanMoveItem = true;
                var a = host.Add(Timelines.Video, 100);
                var b = host.Add(Timelines.Video, 100);
                var c = host.Add(Timelines.Video, 100);
                ItemMovedEventArgs moved = null;
                view.ItemMoved += (s, e) => moved = e;
                // x 310 in a's coordinates is past c's end at 300, so a moves to the end of the
                // video track; the frame shows the preview until release.
                Host.Drag(a, 50, 310, false);
                Assert.True(host.FrameShown);
                Host.Invoke(a, "OnMouseUp", Host.At(310));
                Assert.Equal(new[] { b, c, a }, view.VideoItems);
                // After the move, the track is packed again from 0.
                Assert.Equal(new[] { 0, 100, 200 }, view.VideoItems.Select(i => i.Left));
                Assert.Equal(0, moved.OldIndex);
                Assert.Equal(2, moved.NowIndex);
                Assert.Equal(OperationMode.Move, view.ControlHistory.GetNextBackInfo().OperationMode);
                // MoveVideoItem(a, b) puts a at b's place, ahead of it, and packs the track again.
                view.MoveVideoItem(a, b);
                Assert.Equal(new[] { a, b, c }, view.VideoItems);
                Assert.Equal(new[] { 0, 100, 200 }, view.VideoItems.Select(i => i.Left));
            }
        }

        [Fact]
        public void ATransitionOverlapsTheNextClipsAndIsDrawnBetweenThem()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var a = host.Add(Timelines.Video, 100);
                var b = host.Add(Timelines.Video, 100);
                var c = host.Add(Timelines.Video, 100);
                object changed = null;
                view.TramsitionChanged += (s, e) => changed = s;
                var thumbnail = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(thumbnail))
                {
                    g.Clear(Color.Red);
                }
                var data = new TramsitionData { VideoTimeLength = 20 * view.TimeProportion, ThumbnailImage = thumbnail };
                // Setting the transition raises TramsitionChanged with the clip as sender and
                // pulls every later clip 20 pixels left.
                a.Tramsition = data;
                Assert.Equal(80, b.Left);
                Assert.Equal(180, c.Left);
                Assert.Same(a, changed);
                using (var bitmap = Host.Paint(b))
                {
                    // The transition's thumbnail is painted inside b near its left edge, where the
                    // overlap is.
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(8, 20).ToArgb());
                }
                // Changing the length on the data object after it was assigned moves the clips
                // again, 30 pixels this time.
                data.VideoTimeLength = 30 * view.TimeProportion;
                Assert.Equal(70, b.Left);
                Assert.Equal(170, c.Left);
                // A transition a clip listens to is still saved as a host saves it.
                using (var stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, data);
                    stream.Position = 0;
                    Assert.Equal(data.VideoTimeLength, ((TramsitionData)new BinaryFormatter().Deserialize(stream)).VideoTimeLength);
                }
                // Assigning a transition pushes a TramsitionChange record, and Back restores the
                // null transition and the old positions.
                Assert.Equal(OperationMode.TramsitionChange, view.ControlHistory.GetNextBackInfo().OperationMode);
                view.ControlHistory.Back();
                Assert.Null(a.Tramsition);
                Assert.Equal(100, b.Left);
                Assert.Equal(200, c.Left);
            }
        }

        [Fact]
        public void DroppingAClipOrATransitionAddsItWhereTheFrameShows()
        {
            using (var host = new Host())
            {
                var view = host.View;
                view.CanDragDrop = true;
                var a = host.Add(Timelines.Video, 100);
                host.Add(Timelines.Video, 100);
                DataDrapDropEventArgs dropped = null;
                view.DataDrapDrop += (s, e) => dropped = e;
                // Group lists the tracks this clip may join.
                var clip = new TimeAxisViewItem { Width = 60, Group = Timelines.Video | Timelines.Image };
                // The music track isn't in the clip's Group, so the drop is refused with None and
                // no frame is shown.
                Assert.Equal(DragDropEffects.None, host.Drop(clip, new Point(300, view.MusicRectangle.Top + 10)));
                Assert.False(host.FrameShown);
                var imagePoint = new Point(300, view.ImageRectangle.Top + 10);
                Assert.Equal(DragDropEffects.All, host.DragOver(clip, imagePoint).Effect);
                Assert.True(host.FrameShown);
                Assert.Equal(DragDropEffects.All, host.Drop(clip, imagePoint));
                Assert.Equal(new[] { clip }, view.ImageItems);
                Assert.Equal(Timelines.Image, clip.Group);
                // A drop narrows Group to the track it landed on and sets Left to the drop x.
                Assert.Equal(300, clip.Left);
                Assert.Same(clip, dropped.DragData);
                var data = new TramsitionData();
                Assert.Equal(DragDropEffects.All, host.Drop(data, new Point(110, 20)));
                Assert.Same(data, a.Tramsition);
                Assert.Same(data, dropped.Tramsition);
                // The event carries both the transition and the clip that received it.
                Assert.Same(a, dropped.DragData);
            }
        }

        [Fact]
        public void DraggingTheTimeCursorMovesItWithinTheVisibleTracksAndSelectsTheClipUnderIt()
        {
            using (var host = new Host())
            {
                var view = host.View;
                view.CanDragDrop = true;
                long proportion = view.TimeProportion;
                int edit = view.ViewEditLeftWidth;
                var video = host.Add(Timelines.Video, 100);
                host.Add(Timelines.Audio, 100, 140);
                int changing = 0, changed = 0;
                view.NowTimeScaleChanging += (s, e) => changing++;
                view.NowTimeScaleChanged += (s, e) => changed++;
                // NowTimeScale is in time units, so 100 pixels is 100 * proportion, and the line
                // stands at edit + 99.
                view.NowTimeScale = 100 * proportion;
                Assert.Equal(edit + 99, CursorLine(view).Left);
                // A press on the ruler at y 8 grabs the time cursor, and moving to edit + 50 sets
                // it to 50 pixels.
                Host.Invoke(view, "OnMouseDown", Host.At(edit + 100, 8));
                Host.Invoke(view, "OnMouseMove", Host.At(edit + 50, 8));
                Assert.Equal(50 * proportion, view.NowTimeScale);
                Assert.Equal(edit + 49, CursorLine(view).Left);
                // The cursor at 50 pixels lies inside the video clip, which spans 0 to 100, so
                // that clip becomes selected; the audio clip starts at 140.
                Assert.Same(video, view.SelectedItem);
                Host.Invoke(view, "OnMouseMove", Host.At(edit + 5000, 8));
                // The cursor is held within the tracks panel's width on the right and at 0 on the
                // left.
                Assert.Equal(host.Tracks.Width * proportion, view.NowTimeScale);
                Host.Invoke(view, "OnMouseMove", Host.At(-5000, 8));
                Assert.Equal(0, view.NowTimeScale);
                Host.Invoke(view, "OnMouseUp", Host.At(-5000, 8));
                // NowTimeScaleChanging is raised on each of the three moves, and
                // NowTimeScaleChanged only once, on release.
                Assert.Equal(3, changing);
                Assert.Equal(1, changed);
                view.NowTimeScale = 10000 * proportion;
                // A time far past the visible tracks hides the cursor line.
                Assert.False(CursorLine(view).Visible);
            }
        }

        [Fact]
        public void ZoomingMovesTheCursorRefusesZeroAndIsUndone()
        {
            using (var host = new Host())
            {
                var view = host.View;
                long old = view.TimeProportion;
                TimeProportionChangedEventArgs args = null;
                view.TimeProportionChanged += (s, e) => args = e;
                view.NowTimeScale = 100 * old;
                view.TimeProportion = 2 * old;
                Assert.Equal(old, args.OldTimeProportion);
                // Doubling TimeProportion halves the cursor's pixels, 100 * old / (2 * old) = 50,
                // so the line moves to edit + 49.
                Assert.Equal(view.ViewEditLeftWidth + 49, CursorLine(view).Left);
                // The view doesn't record a zoom itself; the host passes the old proportion so
                // that Back can restore it.
                view.AddTimeProportionChangeRecord(old);
                view.TimeProportion = 0;
                // A TimeProportion of zero is refused, and the earlier value stays.
                Assert.Equal(2 * old, view.TimeProportion);
                view.ControlHistory.Back();
                Assert.Equal(old, view.TimeProportion);
                view.ControlHistory.Forward();
                Assert.Equal(2 * old, view.TimeProportion);
            }
        }

        [Fact]
        public void UndoAndRedoFollowTheHistoryStack()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var history = view.ControlHistory;
                int recorded = 0;
                view.AddRecorded += (s, e) => recorded++;
                var a = host.Add(Timelines.Video, 100);
                var b = host.Add(Timelines.Video, 100);
                Assert.Equal(2, recorded);
                var peeked = history.GetNextBackInfo();
                Assert.Same(b, peeked.OperationItem);
                // Peeking returns the same record twice, so it doesn't pop anything.
                Assert.Same(peeked, history.GetNextBackInfo());
                history.Back();
                Assert.Equal(new[] { a }, view.VideoItems);
                // Undoing doesn't raise AddRecorded.
                Assert.Equal(2, recorded);
                Assert.Same(b, history.GetNextForwardInfo().OperationItem);
                history.Forward();
                Assert.Equal(new[] { a, b }, view.VideoItems);
                // Redo appends b again and packs it behind a at 100.
                Assert.Equal(100, b.Left);
                history.Back();
                host.Add(Timelines.Video, 50);
                // A new record after a Back throws away the redo records.
                Assert.False(history.CanForward);
                Assert.Null(history.GetNextForwardInfo());
                history.ClearRecord();
                Assert.False(history.CanBack);
                Assert.Null(history.GetNextBackInfo());
            }
        }

        [Fact]
        public void AHostsSplitIsJoinedByUndoAndSplitAgainByRedo()
        {
            using (var host = new Host())
            {
                var view = host.View;
                var source = host.Add(Timelines.Video, 200);
                var after = host.Add(Timelines.Video, 100);
                var piece = new TimeAxisViewItem { Width = 80 };
                // The host splits by itself: it shrinks source by 80 and inserts an 80-wide piece
                // ahead of it, so later clips stay where they were.
                source.Width = 120;
                Assert.True(view.AddItem(piece, Timelines.Video, 0));
                // The split record ties source to piece, so one Back removes piece and restores
                // source's width.
                view.AddSplitRecord(source, piece);
                Assert.Equal(new[] { 0, 80, 200 }, view.VideoItems.Select(i => i.Left));
                view.ControlHistory.Back();
                Assert.Equal(new[] { source, after }, view.VideoItems);
                Assert.Equal(0, source.Left);
                // Undo gives source back its 200 width at 0, and after stays at 200.
                Assert.Equal(200, source.Width);
                Assert.Equal(200, after.Left);
                view.ControlHistory.Forward();
                Assert.Equal(new[] { piece, source, after }, view.VideoItems);
                Assert.Equal(new[] { 0, 80, 200 }, view.VideoItems.Select(i => i.Left));
                Assert.Equal(120, source.Width);
            }
        }

        [Fact]
        public void ClickingTheMuteButtonTogglesItUntilSetAudioVolumn()
        {
            using (var host = new Host())
            {
                var view = host.View;
                bool? isMute = null;
                view.AudioButtonClick += (s, e) => isMute = e.IsMute;
                Color soundOn;
                using (var bitmap = Host.Paint(view))
                {
                    // (25, 66) is a pixel of the mute button, read while the sound is on.
                    soundOn = bitmap.GetPixel(25, 66);
                }
                Host.Invoke(view, "OnMouseClick", Host.At(25, 66));
                // A click on the button reports IsMute true and changes how the button is drawn.
                Assert.True(isMute);
                using (var bitmap = Host.Paint(view))
                {
                    Assert.NotEqual(soundOn, bitmap.GetPixel(25, 66));
                }
                // SetAudioVolumn puts the button back to its sound-on state, so the next click
                // reports muted again.
                view.SetAudioVolumn();
                using (var bitmap = Host.Paint(view))
                {
                    Assert.Equal(soundOn, bitmap.GetPixel(25, 66));
                }
                Host.Invoke(view, "OnMouseClick", Host.At(25, 66));
                Assert.True(isMute);
            }
        }

        [Fact]
        public void AClipIsDrawnWithItsImageCutTextBorderAndEdgeCursor()
        {
            using (var host = new Host())
            {
                var clip = host.Add(Timelines.Video, 200);
                // Forty W characters are wider than the 200-pixel clip, so the text has to be cut.
                clip.Text = new string('W', 40);
                clip.Image = new Bitmap(8, 8);
                using (var g = Graphics.FromImage(clip.Image))
                {
                    g.Clear(Color.Red);
                }
                var background = (Bitmap)clip.BackgroundImage;
                Assert.NotEqual(background.GetPixel(1, 1), background.GetPixel(1, background.Height - 2));
                Color selectedBorder;
                using (var bitmap = Host.Paint(clip))
                {
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(40, 30).ToArgb());
                    // A column counts as dark if any opaque pixel in it has R+G+B under 150, which
                    // is how the text's pixels are found.
                    Predicate<int> darkColumn = x => Enumerable.Range(0, clip.Height).Any(y =>
                    {
                        var p = bitmap.GetPixel(x, y);
                        return p.A > 0 && p.R + p.G + p.B < 150;
                    });
                    Assert.Contains(Enumerable.Range(100, 50), darkColumn);
                    // No text reaches the clip's last 4 columns, so it is cut before the right
                    // edge.
                    Assert.DoesNotContain(Enumerable.Range(clip.Width - 4, 4), darkColumn);
                    // The new clip is selected after Host.Add, so this is the selected border's
                    // colour.
                    selectedBorder = bitmap.GetPixel(0, 30);
                }
                host.View.SelectedItem = null;
                using (var bitmap = Host.Paint(clip))
                {
                    Assert.NotEqual(selectedBorder, bitmap.GetPixel(0, 30));
                }
                Host.Invoke(clip, "OnMouseMove", Host.At(1));
                // Near the left edge the cursor becomes VSplit for a stretch, and at x 100 it
                // returns to Default.
                Assert.Equal(Cursors.VSplit, clip.Cursor);
                Host.Invoke(clip, "OnMouseMove", Host.At(100));
                Assert.Equal(Cursors.Default, clip.Cursor);
                // A clip on no timeline draws its image too, and a new size lets the old
                // background go.
                var loose = new TimeAxisViewItem { Width = 200, Image = clip.Image };
                using (var bitmap = Host.Paint(loose))
                {
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(40, 30).ToArgb());
                }
                var oldBackground = loose.BackgroundImage;
                loose.Width = 100;
                // A disposed GDI+ Bitmap throws ArgumentException on Width, which shows the resize
                // disposed the old background.
                Assert.Throws<ArgumentException>(() => oldBackground.Width);
            }
        }
    }
}
