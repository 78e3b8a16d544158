/*
 * Tests the App.Merge file helpers on real files in a per-test temporary folder that the
 * constructor creates and Dispose removes. Failure cases use paths that cannot be written and
 * expect a plain Exception whose message names the helper.
 */
using System;
using System.IO;
using Xunit;

namespace App.Merge.Tests
{
    public class FileUtilityTests : IDisposable
    {
        // xunit makes a new instance for each test, so each test gets a fresh folder.
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public FileUtilityTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive delete clears whatever files a test left behind.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WriteReplacesContentAndReadsBackAsText()
        {
            var path = Path.Combine(dir, "a.txt");
            "old content".WriteAllTextToFile(path, true);
            "héllo wörld".WriteAllTextToFile(path, true);
            Assert.Equal("héllo wörld", FileUtility.ReadAllText(path, true));
            "plain".WriteAllTextToFile(path);
            Assert.Equal("plain", FileUtility.ReadAllText(path));
        }

        [Fact]
        public void ReadAllBytesReturnsFileBytes()
        {
            var path = Path.Combine(dir, "a.bin");
            File.WriteAllBytes(path, new byte[] { 0, 1, 255 });
            Assert.Equal(new byte[] { 0, 1, 255 }, FileUtility.ReadAllBytes(path));
        }

        [Fact]
        public void AppendTextCreatesFileThenAppends()
        {
            var path = Path.Combine(dir, "a.txt");
            "one".AppendAllTextToFile(path, true);
            "two".AppendAllTextToFile(path, true);
            Assert.Equal("onetwo", File.ReadAllText(path));
            // A write that fails (disk full) must still close the file, or every retry finds it locked.
            Assert.Throws<Exception>(() => new string('x', 5000).AppendAllTextToFile("/dev/full", false, 1));
            // /dev/full accepts the open but fails every write for lack of space, so these checks
            // need a Linux-like system.
            File.Open("/dev/full", FileMode.Append, FileAccess.Write).Close();
        }

        [Fact]
        public void AppendBytesAddsAfterExistingContent()
        {
            var path = Path.Combine(dir, "a.bin");
            File.WriteAllBytes(path, new byte[] { 1 });
            // The new bytes must land after the existing byte, not overwrite it.
            new byte[] { 2, 3 }.AppendAllBytes(path);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
            Assert.Throws<Exception>(() => new byte[5000].AppendAllBytes("/dev/full", 1));
            File.Open("/dev/full", FileMode.Append, FileAccess.Write).Close();
        }

        [Fact]
        public void MoveRelocatesFileAndExistsTellsBoth()
        {
            var source = Path.Combine(dir, "a.txt");
            var dest = Path.Combine(dir, "b.txt");
            File.WriteAllText(source, "data");
            // Exists is checked on both paths because a copy would leave the source behind.
            FileUtility.Move(source, dest);
            Assert.False(FileUtility.Exists(source));
            Assert.True(FileUtility.Exists(dest));
            Assert.Equal("data", File.ReadAllText(dest));
        }

        [Fact]
        public void DeleteRemovesFileAndAcceptsAbsentOne()
        {
            var first = Path.Combine(dir, "a.txt");
            var second = Path.Combine(dir, "b.txt");
            File.WriteAllText(first, "x");
            File.WriteAllText(second, "y");
            FileUtility.Delete(first);
            second.DeleteFile();
            Assert.False(File.Exists(first));
            Assert.False(File.Exists(second));
            // Deleting a path that is already gone must return without throwing.
            FileUtility.Delete(first, 1);
        }

        [Fact]
        public void FailuresThrowAfterAllRetries()
        {
            // The parent folder does not exist, so every write or append to this path fails.
            var missing = Path.Combine(dir, "missing", "a.txt");
            // Assert.Throws matches the exact type, so the helpers must raise Exception itself
            // rather than let an IOException through; none.txt is never created.
            Assert.Equal("Move failed.",
                Assert.Throws<Exception>(() => FileUtility.Move(Path.Combine(dir, "none.txt"), Path.Combine(dir, "b.txt"), 1)).Message);
            Assert.Equal("WriteAllTextToFile failed.",
                Assert.Throws<Exception>(() => "x".WriteAllTextToFile(missing, false, 1)).Message);
            Assert.Equal("AppendAllTextToFile failed.",
                Assert.Throws<Exception>(() => "x".AppendAllTextToFile(missing, false, 1)).Message);
            Assert.Equal("AppendAllBytes failed.",
                Assert.Throws<Exception>(() => new byte[] { 1 }.AppendAllBytes(missing, 1)).Message);
        }
    }
}
