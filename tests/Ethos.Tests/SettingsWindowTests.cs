/*
 * Opens SettingsForm as MainForm.ShowSettings does, changes its controls by name, and presses OK
 * or Cancel. The tests then check the results in the shared Ethos state or in the settings file.
 * Buttons that open a modal dialog would block the test, so answer<T> first starts a WinForms
 * timer. The timer ticks inside the dialog's modal loop, records which control had focus in the
 * static focused field, fills the dialog and presses its OK. Tests that add formats remove them
 * again, because Ethos.audioFormats is shared by the whole run.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ethos.Config;
using Ethos.GUI;
using Ethos.GUI.Dialogs;
using Xunit;

namespace Ethos.Tests
{
	public class SettingsWindowTests
	{
		/// <summary>
		/// Indexes of the GeneralTabs pages.
		/// </summary>
		private const int TAB_ALBUM = 2, TAB_AUDIO = 3, TAB_ARCHIVE = 4;

		/// <summary>
		/// Opens the window as MainForm.ShowSettings does, on the Scan page and the given tab
		/// </summary>
		private static SettingsForm open(int tab)
		{
			SettingsForm form = new SettingsForm();
			// DoRefresh comes before Show, so the controls hold the current settings.
			form.DoRefresh();
			form.Show(SettingsForm.TI_ACQUISITION);
			find<TabControl>(form, "GeneralTabs").SelectedIndex = tab;
			return form;
		}

		private static T find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		private static void click(Control form, string name)
		{
			find<Button>(form, name).PerformClick();
		}

		private static void select(ListView view, params string[] texts)
		{
			// Selects exactly the items whose text is listed and deselects every other one.
			foreach (ListViewItem item in view.Items) item.Selected = texts.Contains(item.Text);
		}

		[Fact]
		public void SettingsChangedInTheWindowAreStoredByOkAndKeptInTheFile()
		{
			TestEnv.Start();
			using (SettingsForm form = open(TAB_AUDIO))
			{
				find<NumericUpDown>(form, "RecentUd").Value = 3;
				find<ListBox>(form, "ArticleList").Items.Add("Die");
				select(find<ListView>(form, "AudioFmtView"), "Direct Stream Digital");
				click(form, "ToggleAudioFmtBtn");
				find<TabControl>(form, "GeneralTabs").SelectedIndex = TAB_ARCHIVE;
				select(find<ListView>(form, "ArchiveFmtView"), "ACE");
				click(form, "ToggleArchiveFormatBtn");
				click(form, "OKBtn");
			}
			// OK stores the values into Ethos.Settings. The file is written only by this separate
			// save.
			Ethos.SaveSettings();

			SettingsManager reloaded = new SettingsManager();
			using (BinaryReader r = new BinaryReader(File.OpenRead(Ethos.SettingsPath))) reloaded.LoadFromStream(r);
			Assert.Equal(3, reloaded.GetInt32("general|numberRecentFiles"));
			Assert.Contains("Die", reloaded.GetStringsList("scan|articles"));
			Assert.False(reloaded.GetFormatsList("formats|audio").Single(f => f.Name == "Direct Stream Digital").Scan);
			Assert.False(reloaded.GetFormatsList("formats|archive").Single(f => f.Name == "ACE").Scan);
			// The new article is applied at once: "Die Band" becomes "Band (Die)".
			Assert.Equal("Band (Die)", Ethos.Articles.BustArticles("Die Band"));
		}

		[Fact]
		public void EditsCancelledAreNotStoredByALaterOk()
		{
			TestEnv.Start();
			int recent = Ethos.Settings.GetInt32("general|numberRecentFiles");
			using (SettingsForm form = open(TAB_ALBUM))
			{
				find<ListBox>(form, "ArticleList").Items.Add("Das");
				// Switching pages between edits, as a user would, before the edits are cancelled.
				find<RadioButton>(form, "GeneralRB").Checked = true;
				find<NumericUpDown>(form, "RecentUd").Value = recent + 1;
				find<RadioButton>(form, "AcqRB").Checked = true;
				click(form, "CancelBtn");

				// The window is refreshed and reopened, and OK must then store the current
				// settings, not the cancelled edits.
				form.DoRefresh();
				form.Show(SettingsForm.TI_ACQUISITION);
				click(form, "OKBtn");
			}
			Assert.Equal(recent, Ethos.Settings.GetInt32("general|numberRecentFiles"));
			Assert.DoesNotContain("Das", Ethos.Articles.Articles);
		}

		[Fact]
		public void TheArticleRemoveButtonRemovesTheSelectedArticle()
		{
			TestEnv.Start();
			using (SettingsForm form = open(TAB_ALBUM))
			{
				ListBox articles = find<ListBox>(form, "ArticleList");
				// Add returns the new item's index, which is selected so that the delete button
				// removes it.
				articles.SelectedIndex = articles.Items.Add("Der");
				click(form, "DelArticleBtn");
				click(form, "OKBtn");
			}
			Assert.DoesNotContain("Der", Ethos.Articles.Articles);
		}

		[Fact]
		public void ArchiveFormatsKeepTheirIdAndReadableFlagThroughOk()
		{
			TestEnv.Start();
			using (SettingsForm form = open(TAB_ARCHIVE))
			{
				select(find<ListView>(form, "ArchiveFmtView"), "RAR");
				click(form, "DelArchiveFmtBtn");
				click(form, "OKBtn");
			}
			// After RAR is deleted, the remaining archive formats are expected to keep the IDs 0
			// to 5.
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Ethos.archiveFormats.Select(f => f.ID));
			Assert.True(Ethos.IsArchiveSupported(".rar"));
		}

		[Fact]
		public void FormatsAddedTogetherGetTheirOwnIds()
		{
			TestEnv.Start();
			using (SettingsForm form = open(TAB_AUDIO))
			{
				// The timer is started before the click, because the click blocks until the dialog
				// closes.
				answerFormatDialog("Tracker");
				click(form, "AddAudioFmtBtn");
				answerFormatDialog("Speech");
				click(form, "AddAudioFmtBtn");
				click(form, "OKBtn");
				// Two entries show that the two formats got different IDs. audioFormats is keyed
				// by ID.
				Assert.Equal(2, Ethos.audioFormats.Values.Count(f => f.Name == "Tracker" || f.Name == "Speech"));

				// Both formats are deleted again, so later tests see only the default formats.
				form.Show(SettingsForm.TI_ACQUISITION);
				select(find<ListView>(form, "AudioFmtView"), "Tracker", "Speech");
				click(form, "DelAudioFmtBtn");
				click(form, "OKBtn");
			}
		}

		[Fact]
		public void TheScanPageOpensWhenAFormatIdIsMissing()
		{
			TestEnv.Start();
			Format added = new Format("Added");
			// The ID is one past the next free ID, leaving a gap in the numbering.
			added.ID = Ethos.GetNewAudioId() + 1;
			Ethos.audioFormats.Add(added.ID, added);
			try
			{
				using (SettingsForm form = open(TAB_AUDIO))
					Assert.Contains(find<ListView>(form, "AudioFmtView").Items.Cast<ListViewItem>(), i => i.Text == "Added");
			}
			finally { Ethos.audioFormats.Remove(added.ID); }
		}

		[Fact]
		public void TheDialogsStartInTheirTextBoxEachTime()
		{
			TestEnv.Start();
			using (NewFormatDialog formats = new NewFormatDialog())
			using (NewStringDialog strings = new NewStringDialog())
			{
				// Each dialog is shown twice, so focus is checked on reopening, not just on the
				// first opening.
				for (int i = 0; i < 2; i++)
				{
					answerFormatDialog("Format" + i);
					formats.ShowDialog();
				}
				// focused holds the control that had focus when the second format dialog appeared.
				Assert.Equal("NameEdit", focused);
				for (int i = 0; i < 2; i++)
				{
					answer<NewStringDialog>(d => find<TextBox>(d, "ValueEdit").Text = "word");
					strings.ShowDialog("New article", "Type a new article", "");
				}
				Assert.Equal("ValueEdit", focused);
			}
		}

		/// <summary>
		/// Set by answer&lt;T&gt; to the name of the dialog's active control when it was found.
		/// </summary>
		private static string focused;

		private static void answerFormatDialog(string name)
		{
			answer<NewFormatDialog>(d =>
			{
				find<TextBox>(d, "NameEdit").Text = name;
				find<TextBox>(d, "ExtEdit").Text = name.ToLower();
			});
		}

		/// <summary>
		/// Fills in the next dialog of type T from inside its modal loop and clicks its OK, as a user does
		/// </summary>
		private static void answer<T>(System.Action<T> fill) where T : Form
		{
			// A WinForms timer ticks on the UI thread, so it runs inside the modal loop of
			// ShowDialog.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				// Keeps ticking until the dialog is on screen.
				if (dialog == null) return;
				// Disposing stops the timer, so each answer<T> call handles only one dialog.
				timer.Dispose();
				focused = dialog.ActiveControl.Name;
				fill(dialog);
				// Focus moves to OK before the click, as it does when a mouse presses the button.
				find<Button>(dialog, "OKBtn").Focus();
				click(dialog, "OKBtn");
			};
			timer.Start();
		}
	}
}
