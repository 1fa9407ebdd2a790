using System;
using System.Drawing;
using System.Windows.Forms;
using Utils;
using Xunit;

namespace TimeMonitor.Tests
{
	/// <summary>
	/// Each settings class saves on closing and comes back in a new form, through Mono's registry.
	/// </summary>
	public class UtilsTests
	{
		/// <summary>
		/// A key of its own keeps these tests out of the program's saved settings.
		/// </summary>
		const string Key = @"Software\TimeMonitor.Tests";

		static Form Host(Control control)
		{
			Form form = new Form();

			form.Controls.Add(control);
			form.Show();
			// Pumping messages lets the control get its handle and layout before sizes are set or
			// read.
			Application.DoEvents();

			return form;
		}

		[Fact]
		public void AFormComesBackWhereItWas()
		{
			Form form = new Form();
			FormSettings settings = new FormSettings(Key, form);

			// Both forms get the same Name so the second finds what the first saved. Closing alone
			// saves here.
			form.Name = "Restored";
			form.Show();
			form.DesktopBounds = new Rectangle(40, 50, 300, 200);
			Application.DoEvents();
			form.Close();

			form = new Form();
			form.Name = "Restored";
			settings = new FormSettings(Key, form);
			form.Show();

			Assert.Equal(new Rectangle(40, 50, 300, 200), form.DesktopBounds);
			Assert.Equal(FormWindowState.Normal, settings.SavedState);
			form.Close();
		}

		static ListView NewListView()
		{
			ListView listview = new ListView();

			listview.Name = "list";
			listview.View = View.Details;
			listview.Columns.Add("A", 60);
			listview.Columns.Add("B", 60);

			return listview;
		}

		[Fact]
		public void ListViewColumnsComeBackOnceAndThenKeepWhatTheUserSets()
		{
			ListView listview = NewListView();
			ListviewSettings settings = new ListviewSettings(Key, listview);
			Form form = Host(listview);

			listview.Columns[0].Width = 80;
			listview.Columns[1].Width = 120;
			// The settings were made before the control had a form, so closing is passed on by
			// hand.
			settings.OnFormClosing(form, null);
			form.Close();

			listview = NewListView();
			new ListviewSettings(Key, listview);
			form = Host(listview);
			Assert.Equal(80, listview.Columns[0].Width);
			Assert.Equal(120, listview.Columns[1].Width);

			// The saved widths are restored only once. A later layout keeps the width the user
			// set.
			listview.Columns[0].Width = 90;
			listview.PerformLayout();
			Assert.Equal(90, listview.Columns[0].Width);
			form.Close();
		}

		[Fact]
		public void ASplitContainerComesBack()
		{
			SplitContainer split = new SplitContainer();
			SplitContainerSettings settings;
			Form form;

			split.Name = "split";
			split.Dock = DockStyle.Fill;
			settings = new SplitContainerSettings(Key, split);
			form = Host(split);
			split.SplitterDistance = 77;
			settings.OnFormClosing(form, null);
			form.Close();

			split = new SplitContainer();
			split.Name = "split";
			split.Dock = DockStyle.Fill;
			new SplitContainerSettings(Key, split);
			form = Host(split);
			Assert.Equal(77, split.SplitterDistance);
			form.Close();
		}

		static Form SplitterForm(out Splitter splitter)
		{
			Form form = new Form();
			Panel panel = new Panel();

			splitter = new Splitter();
			splitter.Name = "splitter";
			panel.Dock = DockStyle.Left;
			// A control added later docks first. So the panel takes the left edge and the splitter
			// sits to its right, sizing the panel.
			splitter.Dock = DockStyle.Left;
			form.Controls.Add(splitter);
			form.Controls.Add(panel);

			return form;
		}

		[Fact]
		public void ASplitterComesBack()
		{
			Splitter splitter;
			Form form = SplitterForm(out splitter);
			SplitterSettings settings = new SplitterSettings(Key, splitter);

			form.Show();
			Application.DoEvents();
			splitter.SplitPosition = 66;
			settings.OnFormClosing(form, null);
			form.Close();

			form = SplitterForm(out splitter);
			new SplitterSettings(Key, splitter);
			form.Show();
			Application.DoEvents();
			// Mono raises a splitter's Layout only when asked; Windows does on each layout.
			splitter.PerformLayout();
			Assert.Equal(66, splitter.SplitPosition);
			form.Close();
		}

		[Fact]
		public void IntervalsOverlapWhenTheyShareTimeNotWhenTheyOnlyMeet()
		{
			DateTime nine = new DateTime(2026, 3, 2, 9, 0, 0);
			TimeInterval interval = new TimeInterval();

			interval.start = nine;
			interval.end = nine.AddHours(1);

			// Sharing even one minute counts as an overlap.
			Assert.True(interval.Overlaps(nine.AddMinutes(59), nine.AddHours(2)));
			Assert.True(interval.Overlaps(nine.AddHours(-1), nine.AddMinutes(1)));
			// Ranges that only meet at an end do not overlap.
			Assert.False(interval.Overlaps(nine.AddHours(1), nine.AddHours(2)));
			Assert.False(interval.Overlaps(nine.AddHours(-1), nine));
		}
	}
}
