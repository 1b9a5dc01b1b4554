using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Ethos.Acquisition;

namespace Ethos.Tests
{
	/// <summary>
	/// Starts the program's services once (as Ethos.Main does before its window) and makes tagged audio files.
	/// </summary>
	public static class TestEnv
	{
		private static bool started;

		public static void Start()
		{
			lock (typeof(TestEnv))
			{
				if (!started) Ethos.Init();
				started = true;
			}
		}

		public static string NewFolder()
		{
			string path = Path.Combine(Path.GetTempPath(), "ethos-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Copies the one-second silent mp3 beside the tests to path and writes its ID3v2 tags
		/// </summary>
		public static string MakeTrack(string path, string title, string artist, string album, uint number)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "silence.mp3"), path, true);
			using (TagLib.File f = TagLib.File.Create(path))
			{
				f.Tag.Title = title;
				f.Tag.Performers = new string[] { artist };
				f.Tag.Album = album;
				f.Tag.Track = number;
				f.Tag.Year = 1999;
				f.Tag.Genres = new string[] { "Jazz" };
				f.Save();
			}
			return path;
		}

		public static List<Track> Tracks(Album album)
		{
			List<Track> result = new List<Track>();
			foreach (Track t in album) result.Add(t);
			return result;
		}

		/// <summary>
		/// Detects and acquires a folder the way the scan window's worker does
		/// </summary>
		public static IList<Album> Scan(string folder, bool recurse, int albumDefMode)
		{
			ArrayList elements = new ArrayList();
			ArrayList ignored = new ArrayList();
			Acquirer.BuildDependentTracksCache(ref ignored, folder, recurse);
			Acquirer.DetectScannableElements(ref elements, ref ignored, folder, recurse, albumDefMode, 0);
			BackgroundWorker worker = new BackgroundWorker();
			worker.WorkerReportsProgress = true;
			return Acquirer.PerformAcquisition(ref elements, worker);
		}
	}
}
