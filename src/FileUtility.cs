/*
 * Thin wrappers over System.IO file operations, with retries for writes, appends, moves and
 * deletes. Each retrying method makes up to 128 attempts: any exception has its message printed to
 * the console, the thread sleeps for timeout milliseconds, and the attempt counter rises, while
 * the first success breaks out. Only when all 128 attempts fail does the method throw a generic
 * exception, so callers block rather than fail fast. Text is encoded once, with the same
 * UTF-8-or-default choice as the Extenders helpers.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace App.Merge
{
    public static class FileUtility
    {
        public static string ReadAllText(string path, bool utf8 = false)
        {
            return File.ReadAllBytes(path).ByteToString(utf8);
        }
        public static byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(path);
        }
        /// <summary>
        /// Blocks the calling thread; with the default 2000 ms timeout, 128 failures spend 128 × 2
        /// s = 256 s sleeping before throwing.
        /// </summary>
        public static void Move(string source, string dest, int timeout = 2000)
        {
            int count = 0;
            // count only advances on failure, so leaving the loop with count below 128 means the
            // call succeeded.
            while (count < 128)
            {
                try
                {
                    File.Move(source, dest);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    // Sleeps even after the 128th failure, before the loop condition ends
                    // retrying.
                    Thread.Sleep(timeout);
                    count++;
                    continue;
                }

                break;

            }
            // The original exception is not attached; only its message was written to the console.
            if (count == 128) throw new Exception("Move failed.");
        }

        public static void Delete(string path, int timeout = 2000)
        {
            int count = 0;
            while (count < 128)
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    Thread.Sleep(timeout);
                    count++;
                    continue;
                }

                break;

            }
            if (count == 128) throw new Exception("Delete failed.");
        }
        public static bool Exists(string path)
        {
            return File.Exists(path);
        }

        public static void WriteAllTextToFile(this string text, string path, bool utf8 = false, int timeout = 2000)
        {

            int count = 0;

            // Encoded once outside the loop so every retry writes identical bytes.
            byte[] bin;
            if (utf8)
                bin = Encoding.UTF8.GetBytes(text);
            else
                bin = Encoding.Default.GetBytes(text);

            while (count < 128)
            {
                try
                {
                    // WriteAllBytes creates or overwrites the whole file on each attempt.
                    File.WriteAllBytes(path, bin);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    Thread.Sleep(timeout);
                    count++;
                    continue;
                }

                break;

            }
            if (count == 128) throw new Exception("WriteAllTextToFile failed.");
        }

        public static void AppendAllTextToFile(this string text, string path, bool utf8 = false, int timeout = 2000)
        {

            int count = 0;
            byte[] bin;
            if (utf8)
                bin = Encoding.UTF8.GetBytes(text);
            else
                bin = Encoding.Default.GetBytes(text);
            while (count < 128)
            {
                try
                {
                    // FileMode.Append creates the file if absent and positions at its end; the
                    // using block closes the handle before the next attempt or return.
                    using (var fs = File.Open(path, FileMode.Append, FileAccess.Write))
                        fs.Write(bin, 0, bin.Length);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    Thread.Sleep(timeout);
                    count++;
                    continue;
                }

                break;

            }

            if (count == 128) throw new Exception("AppendAllTextToFile failed.");
        }

        /// <summary>
        /// Same retry pattern as the text variant but with a 1000 ms default, so at most 128 s of
        /// sleeping.
        /// </summary>
        public static void AppendAllBytes(this byte[] bin, string path, int timeout = 1000)
        {
            int count = 0;
            while (count < 128)
            {
                try
                {
                    using (var fs = File.Open(path, FileMode.Append, FileAccess.Write))
                        fs.Write(bin, 0, bin.Length);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    Thread.Sleep(timeout);
                    count++;
                    continue;
                }

                break;

            }
            if (count == 128) throw new Exception("AppendAllBytes failed.");
        }

        /// <summary>
        /// Extension form of Delete with identical behaviour, called on the path string.
        /// </summary>
        public static void DeleteFile(this string path, int timeout = 2000)
        {
            int count = 0;
            while (count < 128)
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    Thread.Sleep(timeout);
                    count++;
                    continue;
                }

                break;

            }
            if (count == 128) throw new Exception("DeleteFile failed.");
        }
    }
}
