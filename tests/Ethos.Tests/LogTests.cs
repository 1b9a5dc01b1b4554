/*
 * Checks the log window's level filter. Messages are listed only for levels whose toolbar buttons
 * are pushed, and toggling buttons stores a new value in general|logLevel. shown keeps only rows
 * whose message starts with "log test", so entries logged by other code do not affect the result.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ATL.Logging;
using Ethos.GUI;
using Xunit;

namespace Ethos.Tests
{
	public class LogTests
	{
		private static string[] shown(LogForm form)
		{
			ListView view = (ListView)form.Controls.Find("LogView", true)[0];
			return view.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).Where(m => m.StartsWith("log test")).ToArray();
		}

		/// <summary>
		/// A click on a toggle button of the log's toolbar
		/// </summary>
		private static void toggle(LogForm form, string button)
		{
			ToolBar bar = (ToolBar)form.Controls.Find("LogToolBar", true)[0];
			ToolBarButton b = bar.Buttons.Cast<ToolBarButton>().Single(x => x.Name == button);
			b.Pushed = !b.Pushed;
			// Pushed is flipped first so the form's handler sees the new state. Then the toolbar's
			// protected OnButtonClick raises ButtonClick.
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(b) });
		}

		[Fact]
		public void TheLogWindowShowsTheMessagesOfTheLevelsToggledOn()
		{
			TestEnv.Start();
			LogForm form = new LogForm();
			form.DoRefresh();
			Ethos.Log.Info("log test info");
			Ethos.Log.Error("log test error");
			// This debug message goes through the ATL log delegate rather than Ethos.Log, and is
			// expected to appear only once DebugBtn is pushed.
			LogDelegator.GetLogDelegate()(Log.LV_DEBUG, "log test debug");
			Assert.Equal(new[] { "log test info", "log test error" }, shown(form));

			toggle(form, "InfoBtn");
			toggle(form, "DebugBtn");
			Assert.Equal(new[] { "log test error", "log test debug" }, shown(form));
			// Info off and debug on must store 11, and toggling both back must store 7.
			Assert.Equal(11, Ethos.Settings.GetInt32("general|logLevel"));

			toggle(form, "InfoBtn");
			toggle(form, "DebugBtn");
			Assert.Equal(7, Ethos.Settings.GetInt32("general|logLevel"));
		}
	}
}
