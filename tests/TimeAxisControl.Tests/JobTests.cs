using Xunit;

namespace TimeAxisControl.Tests
{
    /// <summary>
    /// One short test for each job the control offers (shared/JOBS.md), through the control as a
    /// host joins it.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void AddItemPacksVideoClipsEndToEnd()
        {
            using (var host = new Host())
            {
                var first = host.Add(Timelines.Video, 120);
                var second = host.Add(Timelines.Video, 80);
                Assert.Equal(first.Left + first.Width, second.Left);
            }
        }
    }
}
