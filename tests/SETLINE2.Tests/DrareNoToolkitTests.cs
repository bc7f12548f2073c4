/*
 * Unit tests for the DrareNo toolkit. They cover a CRC-64 that must not depend on how its input is
 * split, a reentrant mutex that hands over in arrival order and survives races at timeout and
 * abort, file helpers for hashing, matching, deleting and copying, font fitting, and an
 * aspect-keeping picture box. The mutex tests wait on other threads through OnOtherThread, because
 * a wait on the owning thread would simply re-enter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using DrareNo;
using Xunit;

namespace SETLINE2.Tests
{
	public class DrareNoToolkitTests
	{
		[Fact]
		public void Crc64GivesTheCheckValueHoweverTheInputIsSplit()
		{
			byte[] data = Encoding.ASCII.GetBytes("123456789");
			CRC64 whole = new CRC64();
			whole.Feed(data);
			// GetBytes must give the same 64-bit value, high byte first.
			Assert.Equal(0x62EC59E3F1A4F00AUL, whole.Obtain());
			Assert.Equal(new byte[] { 0x62, 0xEC, 0x59, 0xE3, 0xF1, 0xA4, 0xF0, 0x0A }, whole.GetBytes());

			CRC64 split = new CRC64();
			// Feeding the first four bytes and then the rest from offset 4 must match feeding the
			// whole buffer at once.
			split.Feed(data, 0, 4);
			split.Feed(data, 4);
			Assert.Equal(whole.Obtain(), split.Obtain());

			split.Reset();
			Assert.Equal(0UL, split.Obtain());
		}

		[Fact]
		public void FairMutexIsReentrantAndTimesOut()
		{
			FairMutex mutex = new FairMutex();
			mutex.WaitOne();
			mutex.WaitOne();
			// The mutex was taken twice, so one release still leaves it owned: the other thread's
			// 100 ms wait must fail until the second release.
			mutex.ReleaseMutex();
			Assert.False(OnOtherThread(() => mutex.WaitOne(100)));
			mutex.ReleaseMutex();
			Assert.True(OnOtherThread(() => { bool got = mutex.WaitOne(1000); mutex.ReleaseMutex(); return got; }));

			// A wait that times out just as the owner lets go gets the mutex or leaves it free: it
			// neither deadlocks with the release nor answers false and keeps the mutex.
			int left = -1;
			// Runs 500 rounds, each with a fresh mutex whose 5 ms wait ends while the owner sleeps
			// 5 ms and then releases. After each round another thread must take the mutex within 1
			// s; a failed round returns early and leaves left above 0. The 30 s join catches a
			// deadlock.
			Thread races = new Thread(() =>
			{
				for (left = 500; left > 0; left--)
				{
					FairMutex raced = new FairMutex();
					raced.WaitOne();
					Thread waiter = new Thread(() => { if (raced.WaitOne(5)) raced.ReleaseMutex(); }) { IsBackground = true };
					waiter.Start();
					Thread.Sleep(5);
					raced.ReleaseMutex();
					waiter.Join();
					if (!OnOtherThread(() => { bool got = raced.WaitOne(1000); raced.ReleaseMutex(); return got; }))
						return;
				}
			}) { IsBackground = true };
			races.Start();
			Assert.True(races.Join(30000));
			Assert.Equal(0, left);
		}

		[Fact]
		public void FairMutexHandsOverInArrivalOrder()
		{
			FairMutex mutex = new FairMutex();
			List<string> order = new List<string>();
			mutex.WaitOne();
			List<Thread> waiters = new List<Thread>();
			foreach (string name in new[] { "first", "second", "third" })
			{
				Thread waiter = new Thread(() => { mutex.WaitOne(); lock (order) order.Add(name); mutex.ReleaseMutex(); });
				waiter.Start();
				waiters.Add(waiter);
				// The 200 ms gap makes each waiter queue before the next one starts, which fixes
				// the expected arrival order.
				Thread.Sleep(200);
			}
			mutex.ReleaseMutex();
			foreach (Thread waiter in waiters)
				Assert.True(waiter.Join(5000));
			Assert.Equal(new[] { "first", "second", "third" }, order);

			// A waiter aborted while the owner is inside hands nothing on: the next one still waits.
			mutex.WaitOne();
			bool entered = false;
			Thread aborted = new Thread(() => mutex.WaitOne());
			Thread next = new Thread(() => { entered = mutex.WaitOne(-1); mutex.ReleaseMutex(); });
			aborted.Start();
			Thread.Sleep(200);
			next.Start();
			Thread.Sleep(200);
			// The aborted waiter was queued ahead of next. After the abort, next must stay blocked
			// until the owner releases.
			aborted.Abort();
			Assert.True(aborted.Join(5000));
			Thread.Sleep(200);
			Assert.False(entered);
			mutex.ReleaseMutex();
			Assert.True(next.Join(5000));
			Assert.True(entered);
		}

		[Fact]
		public void FilesToolkitHashesLocatesDeletesAndCopies()
		{
			string dir = NewDirectory();
			char sep = Path.DirectorySeparatorChar;
			// From dir/b, the path to dir/c/d.txt climbs one level and then descends, using the
			// platform's separator.
			Assert.Equal("." + sep + ".." + sep + "c" + sep + "d.txt", FilesToolkit.GetRelativePath(Path.Combine(dir, "b"), Path.Combine(dir, "c", "d.txt")));
			File.WriteAllText(Path.Combine(dir, "abc.txt"), "abc");
			// The MD5 hash of "abc", written as lowercase hexadecimal.
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FilesToolkit.GetMD5Hash(Path.Combine(dir, "abc.txt")));

			File.WriteAllText(Path.Combine(dir, "telis_9000-120.bin"), "");
			File.WriteAllText(Path.Combine(dir, "readme.txt"), "");
			// The two regex groups of a matching name are joined with a dot to form the key, so
			// telis_9000-120.bin gives "telis_9000.120". readme.txt does not match and gets no
			// key.
			Hashtable firmware = FilesToolkit.LocateFirmwareFiles(dir, @"(\w+)-(\d+)\.bin$");
			Assert.Equal(new object[] { "telis_9000.120" }, new ArrayList(firmware.Keys).ToArray());
			Assert.Equal(Path.Combine(dir, "telis_9000-120.bin"), firmware["telis_9000.120"]);

			string sub = Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName;
			File.WriteAllText(Path.Combine(sub, "old.tmp"), "");
			File.WriteAllText(Path.Combine(dir, "top.tmp"), "");
			// Without recursion only the top directory is cleaned, so sub/old.tmp survives until
			// the recursive call.
			FilesToolkit.DeleteFiles(dir, @"\.tmp$", false);
			Assert.False(File.Exists(Path.Combine(dir, "top.tmp")));
			Assert.True(File.Exists(Path.Combine(sub, "old.tmp")));
			FilesToolkit.DeleteFiles(dir, @"\.tmp$", true);
			Assert.False(File.Exists(Path.Combine(sub, "old.tmp")));
			Assert.True(File.Exists(Path.Combine(dir, "readme.txt")));

			string copies = Path.Combine(dir, "copies");
			// The destination directory is created even though the source file is missing. After
			// that, an existing target (abc.txt) is kept and an absent one (readme.txt) is copied.
			FilesToolkit.CopyIfNotExists(dir, copies, "missing.txt");
			Assert.True(Directory.Exists(copies));
			File.WriteAllText(Path.Combine(copies, "abc.txt"), "kept");
			FilesToolkit.CopyIfNotExists(dir, copies, "abc.txt");
			FilesToolkit.CopyIfNotExists(dir, copies, "readme.txt");
			Assert.Equal("kept", File.ReadAllText(Path.Combine(copies, "abc.txt")));
			Assert.True(File.Exists(Path.Combine(copies, "readme.txt")));
		}

		[Fact]
		public void AppropriateFontStaysWithinItsBounds()
		{
			using (Bitmap bitmap = new Bitmap(10, 10))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				Font font = new Font(FontFamily.GenericSansSerif, 10);
				SizeF extent;
				// A large box gives the maximum size, 40, and a 2×1 box gives the minimum, 6. With
				// a minimum of 20 above a maximum of 8, the same font object comes back, and
				// extent is its own measure.
				Assert.Equal(40f, FontToolkit.AppropriateFont(g, 6, 40, new Size(2000, 1000), "Text", font, out extent).Size);
				Assert.Equal(6f, FontToolkit.AppropriateFont(g, 6, 40, new Size(2, 1), "Text", font, out extent).Size);
				Font unchanged = FontToolkit.AppropriateFont(g, 20, 8, new Size(2000, 1000), "Text", font, out extent);
				Assert.Same(font, unchanged);
				Assert.Equal(g.MeasureString("Text", font), extent);
			}
		}

		[Fact]
		public void CustomPictureBoxKeepsTheImageRatio()
		{
			using (CustomPictureBox box = new CustomPictureBox())
			{
				box.Image = new Bitmap(40, 20);
				box.Height = 30;
				// A 40×20 image has a 2:1 ratio, so a height of 30 gives a width of 60.
				Assert.Equal(60, box.Width);
			}
		}

		private static bool OnOtherThread(System.Func<bool> call)
		{
			bool result = false;
			// The call runs on a new thread and is joined at once, so the caller gets the other
			// thread's answer synchronously.
			Thread thread = new Thread(() => result = call());
			thread.Start();
			thread.Join();
			return result;
		}

		internal static string NewDirectory()
		{
			// Each call gets its own new directory under the temp path, named with a random file
			// name.
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		}
	}
}
