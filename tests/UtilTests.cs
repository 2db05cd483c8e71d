// Issue 16: the shared helpers — text formatting on any thread and a folder copy.
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    public class UtilTests
    {
        [Fact]
        public void FormattingWorksOnAThreadOtherThanTheFirst()
        {
            Assert.Equal("user_GamePrefs", GameUtil.Format("user_{0}", "GamePrefs"));
            // Any exception on the worker thread is stored as its type name, so a failure shows up
            // as a mismatched string in the assert rather than being lost on the thread.
            string text = null;
            var thread = new Thread(() =>
            {
                try { text = GameUtil.Time.GetTimeStr(58); }
                catch (Exception e) { text = e.GetType().Name; }
            });
            thread.Start();
            // Join waits for the thread to end before text is read.
            thread.Join();
            Assert.Equal("0:58", text);
        }

        [Fact]
        public void AFolderCopiesBesideItselfUnderALongerNameButNotIntoItself()
        {
            // A Guid in N format gives each run its own folder under the temp path.
            var root = Path.Combine(Path.GetTempPath(), "spotgame-copy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Levels"));
            File.WriteAllText(Path.Combine(root, "Levels", "a.txt"), "a");
            try
            {
                // Levels2 starts with the source folder's name but sits beside it, so this copy
                // must succeed.
                FileUtils.CopyDirectory(Path.Combine(root, "Levels"), Path.Combine(root, "Levels2"));
                Assert.Equal("a", File.ReadAllText(Path.Combine(root, "Levels2", "a.txt")));
                // A target inside the source must throw exactly Exception, since Assert.Throws
                // does not accept subclasses.
                Assert.Throws<Exception>(() => FileUtils.CopyDirectory(Path.Combine(root, "Levels"), Path.Combine(root, "Levels", "copy")));
            }
            finally
            {
                // The finally block removes the whole tree even when an assert fails.
                Directory.Delete(root, true);
            }
        }
    }
}
