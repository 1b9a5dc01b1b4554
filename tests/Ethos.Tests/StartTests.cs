/*
 * Checks that Ethos.Init loads its services and that MainForm then shows its title and the album
 * count for the catalog it is refreshed with.
 */
using System.Windows.Forms;
using Ethos.GUI;
using Xunit;

namespace Ethos.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheStartOpensTheMainWindowWithItsQuickStats()
		{
			TestEnv.Start();
			Assert.NotNull(Ethos.Meta);
			Assert.NotNull(Ethos.CSS);
			Assert.True(Ethos.IsAudio(".mp3"));
			Assert.True(Ethos.PreviewAlbum.NbTracks > 0);

			using (MainForm form = new MainForm())
			{
				form.Show();
				form.DoRefresh(Ethos.TheCatalog);
				Application.DoEvents();
				Assert.StartsWith("Ethos Cataloger - ", form.Text);
				Assert.Contains(form.Controls.Find("AlbumsNfoLbl", true), c => c.Text == "0 albums");
			}
		}
	}
}
