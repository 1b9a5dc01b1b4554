/*
 * Tests query formulas and the query dialog. Formula tests build FormulaMember lists directly and
 * evaluate them against the catalog from OpenCatalog. Dialog tests queue actions with OnNextTick
 * before ShowDialog, because a window timer only fires inside the modal loop; the actions then
 * press the dialog's buttons. Find, OpenCatalog, Album and OpenWindow come from ExportTests
 * through using static. xUnit builds one instance per test, so Dispose restores the global catalog
 * after each one.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Ethos.Entities.Query;
using Ethos.GUI;
using Ethos.GUI.Dialogs;
using Xunit;
using static Ethos.Tests.ExportTests;

namespace Ethos.Tests
{
	public class QueryTests : IDisposable
	{
		/// <summary>
		/// The catalog in place when the test starts, which Dispose puts back.
		/// </summary>
		private readonly Catalog previous;

		public QueryTests()
		{
			TestEnv.Start();
			previous = Ethos.TheCatalog;
		}

		public void Dispose()
		{
			Ethos.TheCatalog = previous;
		}

		/// <summary>
		/// Runs act once the dialog that the caller opens next is up: a window timer ticks inside its modal loop
		/// </summary>
		public static Timer OnNextTick(Action act)
		{
			Timer timer = new Timer { Interval = 100 };
			// The timer stops before act runs, so act runs once even if it opens another modal
			// loop in which the timer would tick again.
			timer.Tick += (s, e) => { timer.Stop(); act(); };
			timer.Start();
			// Returned so the caller can stop a timer that has not fired yet.
			return timer;
		}

		/// <summary>
		/// Adds "field = text" the way the dialog's Add button does, the field picked by its position in the dialog's list
		/// </summary>
		private static void AddCriterion(QueryDialog dialog, int field, string text)
		{
			// field is an index into the MetaCb list, so its meaning depends on the dialog's field
			// order.
			Find<ComboBox>(dialog, "MetaCb").SelectedIndex = field;
			Find<TextBox>(dialog, "AlphaEdit").Text = text;
			Find<Button>(dialog, "AddBtn").PerformClick();
		}

		[Fact]
		public void UnbalancedBracketsKeepTheQueryDialogOpen()
		{
			QueryDialog dialog = new QueryDialog();
			dialog.SetAlbumsList(new ArrayList());
			dialog.SetMode(QueryDialog.QM_ALBUMS);
			// Holds the timer that presses Cancel. It is set inside the first tick and stopped
			// after ShowDialog returns.
			Timer cancel = null;
			OnNextTick(() =>
			{
				// A left bracket on the only criterion leaves a bracket that never closes.
				AddCriterion(dialog, 0, "*");
				Find<ListView>(dialog, "FormulaView").Items[0].Selected = true;
				Find<Button>(dialog, "LeftBracketBtn").PerformClick();
				// Queued before OK, so the next tick closes the message box that OK opens. The
				// dialog must still be open afterwards, so Cancel is what ends it.
				OnNextTick(() => Application.OpenForms.Cast<Form>().Last().Close());
				Find<Button>(dialog, "OKBtn").PerformClick();
				cancel = OnNextTick(() => Find<Button>(dialog, "CancelBtn").PerformClick());
			});

			DialogResult result = dialog.ShowDialog();
			cancel.Stop();

			// A Cancel result shows that OK did not close the dialog while the brackets were
			// unbalanced.
			Assert.Equal(DialogResult.Cancel, result);
		}

		[Fact]
		public void AFormulaKeepsTheAlbumsAndTracksThatMatchIt()
		{
			Catalog catalog = OpenCatalog();
			Formula albums = new Formula();
			// The bracket groups the album and not-artist criteria, which the OR on the second
			// member joins to the first. Values use "*" as a wildcard, and Blue is expected to be
			// the only match.
			albums.AddMember(new FormulaMember(MetaDataManager.ID_ARTIST, Operator.OP_EQUALS, "miles", "miles"));
			albums.AddMember(new FormulaMember(MetaDataManager.ID_ALBUM, Operator.OP_EQUALS, "*road", "*road") { Preop = Operator.PREOP_OR, Bracket = Operator.BRACKET_LEFT });
			albums.AddMember(new FormulaMember(MetaDataManager.ID_ARTIST, Operator.OP_NOT_EQUALS, "the*", "the*") { Bracket = Operator.BRACKET_RIGHT });
			Formula tracks = new Formula();
			tracks.AddMember(new FormulaMember(MetaDataManager.ID_TITLE, Operator.OP_EQUALS, "*e*", "*e*"));
			// Track number after 1, combined with a title containing "e", is expected to leave
			// "Because" and "Freddie".
			tracks.AddMember(new FormulaMember(MetaDataManager.ID_TRACK, Operator.OP_AFTER, 1L, "1"));

			Assert.True(albums.CheckBrackets());
			Assert.Equal(new[] { Album("Blue", catalog).Name }, catalog.Cast<Album>().Where(a => albums.Evaluate(a)).Select(a => a.Name));
			// Titles are sorted before comparing, so the catalog's track order does not matter.
			Assert.Equal(new[] { "Because", "Freddie" }, catalog.Cast<Album>().SelectMany(TestEnv.Tracks).Where(t => tracks.Evaluate(t)).Select(t => t.Title).OrderBy(t => t));
		}

		[Fact]
		public void BracketGroupsSideBySideJoinByTheirOwnOperatorAndABracketClosedBeforeItOpensIsRefused()
		{
			Catalog catalog = OpenCatalog();
			Formula albums = new Formula();
			// Two bracket groups are joined by the OR set on the third member's Preop, and both
			// Blue and Road are expected.
			albums.AddMember(new FormulaMember(MetaDataManager.ID_ARTIST, Operator.OP_EQUALS, "miles", "miles") { Bracket = Operator.BRACKET_LEFT });
			albums.AddMember(new FormulaMember(MetaDataManager.ID_ALBUM, Operator.OP_EQUALS, "*blue", "*blue") { Bracket = Operator.BRACKET_RIGHT });
			albums.AddMember(new FormulaMember(MetaDataManager.ID_ARTIST, Operator.OP_EQUALS, "the*", "the*") { Preop = Operator.PREOP_OR, Bracket = Operator.BRACKET_LEFT });
			albums.AddMember(new FormulaMember(MetaDataManager.ID_ALBUM, Operator.OP_EQUALS, "*road", "*road") { Bracket = Operator.BRACKET_RIGHT });
			Formula closedFirst = new Formula();
			// The brackets balance in count but close before they open, which CheckBrackets must
			// refuse.
			closedFirst.AddMember(new FormulaMember(MetaDataManager.ID_ARTIST, Operator.OP_EQUALS, "miles", "miles") { Bracket = Operator.BRACKET_RIGHT });
			closedFirst.AddMember(new FormulaMember(MetaDataManager.ID_ALBUM, Operator.OP_EQUALS, "*", "*") { Bracket = Operator.BRACKET_LEFT });

			Assert.Equal(new[] { Album("Blue", catalog).Name, Album("Road", catalog).Name }.OrderBy(n => n), catalog.Cast<Album>().Where(a => albums.Evaluate(a)).Select(a => a.Name).OrderBy(n => n));
			Assert.False(closedFirst.CheckBrackets());
		}

		[Fact]
		public void ACodecFieldChosenAfterARatingAboveCriterionStartsOnItsFirstOperator()
		{
			QueryDialog dialog = new QueryDialog();
			dialog.SetAlbumsList(new ArrayList());
			dialog.SetMode(QueryDialog.QM_TRACKS);
			Exception failure = null;
			OnNextTick(() =>
			{
				try
				{
					ComboBox fields = Find<ComboBox>(dialog, "MetaCb");
					// Fields are picked by their display text, so a change in the list order does
					// not move them.
					fields.SelectedIndex = fields.FindStringExact("Rating");
					Find<ComboBox>(dialog, "OperatorCb").SelectedIndex = 2;
					Find<Button>(dialog, "AddBtn").PerformClick();
					// The previous criterion used operator index 2. The new field must start on
					// its own first operator without throwing, shown by the "=" asserted below.
					fields.SelectedIndex = fields.FindStringExact("Codec_family");
					Find<Button>(dialog, "AddBtn").PerformClick();
				}
				catch (Exception e)
				{
					// The exception is kept so that Cancel is still pressed and ShowDialog
					// returns; it is checked afterwards.
					failure = e;
				}
				Find<Button>(dialog, "CancelBtn").PerformClick();
			});

			dialog.ShowDialog();

			Assert.Null(failure);
			ListView formula = Find<ListView>(dialog, "FormulaView");
			Assert.Equal("Rating > +", formula.Items[0].Text);
			Assert.StartsWith("Codec_family = ", formula.Items[1].Text);
		}

		[Fact]
		public void AnAlbumQueryRunAfterATrackQueryChecksTheMatchingAlbums()
		{
			Catalog catalog = OpenCatalog();
			// Each panel is made visible before its query button is pressed.
			ExportForm form = OpenWindow(ExportManager.TYPE_TEXT);
			Find<Panel>(form, "trackPanel").Visible = true;
			// Queued before the click, since trackQueryBtn opens the query dialog modally and
			// blocks until it closes.
			OnNextTick(() => AddCriterionAndRun(0, "so*"));
			Find<Button>(form, "trackQueryBtn").PerformClick();
			Find<Panel>(form, "albumPanel").Visible = true;
			OnNextTick(() => AddCriterionAndRun(0, "*giant"));

			Find<Button>(form, "selQueryBtn").PerformClick();

			// The album query run after the track query must leave only Giant Steps checked.
			Assert.Equal(new[] { Album("Giant", catalog).Name }, Find<CheckedListBox>(form, "albumList").CheckedItems.Cast<string>());
			form.Close();
		}

		/// <summary>
		/// In the open query dialog, replaces the formula by one criterion and runs it
		/// </summary>
		private static void AddCriterionAndRun(int field, string text)
		{
			// The one visible QueryDialog among the open forms is the one the button just opened.
			QueryDialog dialog = Application.OpenForms.OfType<QueryDialog>().Single(d => d.Visible);
			ListView formula = Find<ListView>(dialog, "FormulaView");
			// Selecting every item and removing them clears any formula left by an earlier query
			// before the new criterion is added.
			foreach (ListViewItem item in formula.Items) item.Selected = true;
			Find<Button>(dialog, "RemoveBtn").PerformClick();
			AddCriterion(dialog, field, text);
			Find<Button>(dialog, "OKBtn").PerformClick();
		}
	}
}
