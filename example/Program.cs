/*
 * Drives one file through the App.Merge helpers in a fresh temp folder: write, append text and
 * bytes, read, move, check existence, delete, then remove the folder.
 */
using System;
using System.IO;
using App.Merge;

var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
Directory.CreateDirectory(dir);
var path = Path.Combine(dir, "note.txt");
var moved = Path.Combine(dir, "moved.txt");

"Hello".WriteAllTextToFile(path, true);
Console.WriteLine($"Wrote {path}");
", world".AppendAllTextToFile(path, true);
Console.WriteLine("Appended text");
"!".ToBytes(true).AppendAllBytes(path);
Console.WriteLine("Appended bytes");
Console.WriteLine($"Read: {FileUtility.ReadAllText(path, true)}");
FileUtility.Move(path, moved);
Console.WriteLine($"Moved to {moved}");
Console.WriteLine($"Exists old: {FileUtility.Exists(path)}, new: {FileUtility.Exists(moved)}");
FileUtility.Delete(moved);
Console.WriteLine($"Deleted, exists: {FileUtility.Exists(moved)}");
// The non-recursive delete works only because the file was already deleted, which leaves the
// folder empty.
Directory.Delete(dir);
