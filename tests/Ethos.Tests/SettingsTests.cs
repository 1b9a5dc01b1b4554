/*
 * Tests that settings survive a save and a reload into a fresh SettingsManager. They also test
 * that lists reset by SetToDefault go back to their default even after being edited in place.
 */
using System.Collections.Generic;
using System.IO;
using Ethos.Config;
using Xunit;

namespace Ethos.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void SavedSettingsKeepAChangedValue()
		{
			TestEnv.Start();
			Ethos.Settings.SetParameter("general|numberRecentFiles", 9);
			Ethos.SaveSettings();

			SettingsManager reloaded = new SettingsManager();
			// LoadFromStream returns true when the file could be read.
			using (BinaryReader r = new BinaryReader(File.OpenRead(Ethos.SettingsPath))) Assert.True(reloaded.LoadFromStream(r));

			Assert.Equal(9, reloaded.GetInt32("general|numberRecentFiles"));
			// The audio formats list must come back whole, with the count the defaults give.
			Assert.Equal(21, reloaded.GetFormatsList("formats|audio").Count);
		}

		[Fact]
		public void ListsResetToTheirDefaultKeepTheDefaultWhenEdited()
		{
			SettingsManager settings = new SettingsManager();
			settings.AddCategory("layout");
			settings.SetParameter("layout|names", new List<string> { "a" });
			settings.SetParameter("layout|ids", new List<long> { 1 });
			// The values set just before this call are what the second reset is expected to bring
			// back.
			settings.SetToDefault("layout", SettingsManager.DEF_RECURSIVE);
			// Edited in place, as the recent files and the track columns are
			settings.GetStringsList("layout|names").Add("b");
			settings.GetLongsList("layout|ids").Add(2);
			settings.SetToDefault("layout", SettingsManager.DEF_RECURSIVE);

			// The defaults must not be the same list objects as the ones edited, or "b" and 2
			// would survive the reset.
			Assert.Equal(new[] { "a" }, settings.GetStringsList("layout|names"));
			Assert.Equal(new long[] { 1 }, settings.GetLongsList("layout|ids"));
		}
	}
}
