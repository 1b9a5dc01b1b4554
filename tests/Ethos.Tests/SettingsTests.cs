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
			using (BinaryReader r = new BinaryReader(File.OpenRead(Ethos.SettingsPath))) Assert.True(reloaded.LoadFromStream(r));

			Assert.Equal(9, reloaded.GetInt32("general|numberRecentFiles"));
			Assert.Equal(21, reloaded.GetFormatsList("formats|audio").Count);
		}
	}
}
