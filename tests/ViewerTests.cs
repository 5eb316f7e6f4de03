/*
 * xUnit tests drive MainForm and XmlVersion the way a user would. They read private controls by
 * reflection, click with PerformClick, and let Answer respond to each modal window in the order
 * the windows open. shown records the title of each answered window, so tests can assert the
 * sequence of dialogs. Answer polls the process-wide Application.OpenForms, so parallel runs are
 * disabled for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fixmessageviewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ViewerTests
{
	const string Order = "8=FIX.4.2\u000135=D\u000158=x=1\u000154=1\u0001";
	/// <summary>
	/// Each expected row is Field;Description;Value joined with ';', and enum values show their
	/// description in brackets, as in D [ORDER_SINGLE].
	/// </summary>
	static readonly string[] OrderRows = { "8;BeginString;FIX.4.2", "35;MsgType;D [ORDER_SINGLE]", "58;Text;x=1", "54;Side;1 [BUY]" };
	readonly List<string> shown = new List<string>();

	[Fact]
	public void ShowsMessageWithChosenDictionary()
	{
		// Pick answers the dictionary dialog that Show opens, because no dictionary is loaded yet.
		using (MainForm form = ShowMessage(Order, Pick("radioButton42Xml")))
		{
			DataTable table = (DataTable)Get<DataGrid>(form, "dataGridFix").DataSource;
			Assert.Equal(OrderRows, table.Rows.Cast<DataRow>().Select(row => string.Join(";", row.ItemArray)));
			Assert.Equal("FIXMessageViewer - FIX 4.2", form.Text);
		}
	}

	[Fact]
	public void MessageWithoutSohOrWithTextTagGivesErrorAndWindowGoesOn()
	{
		// The first Show opens the dictionary dialog and then an Error box for the message without
		// SOH. The second Show below fails on the non-numeric tag x.
		using (MainForm form = ShowMessage("8=FIX.4.2", Pick("radioButton42Xml"), Accept(null)))
		{
			Answer(Accept(null));
			Get<TextBox>(form, "textBoxMessage").Text = "8=FIX.4.2\u0001x=1\u0001";
			Get<Button>(form, "buttonShow").PerformClick();
			Assert.Equal(new[] { "Fix Version", "Error", "Error" }, shown);
			// Neither failure binds a table, so DataSource stays null.
			Assert.Null(Get<DataGrid>(form, "dataGridFix").DataSource);
			Assert.True(form.Visible);
		}
		// The missing SOH alone raises exactly ArgumentException, even with a null reader and
		// container.
		Assert.Throws<ArgumentException>(() => new processfixmessage("8=FIX.4.2", null, null));
	}

	[Fact]
	public void ChoosesDictionaryThroughXmlVersion()
	{
		FieldContainer fix44 = Choose(Apply, "FIX 4.4");
		Assert.Equal("MsgType", fix44.GetFieldListEntry(35).name_f);
		Assert.Equal("EXECUTION_REPORT", fix44.GetFieldListEntry(35).GetEnumListEntry("8").description_e);
		// Tag 9999 is not in the dictionary, so its row gets the empty-named entry and Description
		// is "".
		DataRow unknown = new processfixmessage("9999=x\u0001", null, fix44).GetDatatable().FixTable.Rows[0];
		Assert.Equal(new object[] { 9999, "", "x" }, unknown.ItemArray);
		FieldContainer fix41 = Choose(Pick("radioButton41Xml"), "FIX 4.1");
		Assert.Equal("Side", fix41.GetFieldListEntry(54).name_f);
		// Field 54 is named here, but value 1 has no listed meaning, so the lookup yields null.
		Assert.Null(fix41.GetFieldListEntry(54).GetEnumListEntry("1"));
		string typed = Path.Combine(Path.GetTempPath(), "typed.xml");
		File.WriteAllText(typed, "<fix><fields><field number=\"54\" name=\"MySide\"/></fields></fix>");
		// Typing a path and checking radioButtonPath selects that file, and GetxmlFile then
		// returns the same path.
		FieldContainer own = Choose(f => { Get<TextBox>(f, "Path").Text = typed; Pick("radioButtonPath")(f); }, typed);
		Assert.Equal("MySide", own.GetFieldListEntry(54).name_f);
	}

	[Fact]
	public void BrowsedFileThatIsNotDictionaryGivesErrorAndKeepsDictionary()
	{
		string file = Path.Combine(Path.GetTempPath(), "notadictionary.xml");
		File.WriteAllText(file, "<note>no fields</note>");
		using (MainForm form = ShowMessage(Order, Pick("radioButton42Xml")))
		{
			// In order: Browse opens the file dialog, Accept enters the file there, Pick applies
			// it, and Accept closes the Error box that FieldContainer's exception causes.
			Answer(f => Get<Button>(f, "BrowseXmlFile").PerformClick(), Accept(file), Pick("radioButtonPath"), Accept(null));
			Get<MenuItem>(form, "menuItemFixVersion").PerformClick();
			// The second dictionary dialog is recorded twice, once before Browse and again when it
			// is back on top after Open closes; that second sighting is how the Pick step reaches
			// it.
			Assert.Equal(new[] { "Fix Version", "Fix Version", "Open", "Fix Version", "Error" }, shown);
			Assert.Equal("FIXMessageViewer - FIX 4.2", form.Text);
		}
	}

	[Fact]
	public void ExportsShownTableAsCsv()
	{
		string file = Path.Combine(Path.GetTempPath(), "fixtable.csv");
		// Deleting the file first proves that the lines read below were written by this export.
		File.Delete(file);
		using (MainForm form = ShowMessage(Order, Pick("radioButton42Xml")))
		{
			// Accept(file) answers the save dialog, and Accept(null) answers the message box that
			// reports the result.
			Answer(Accept(file), Accept(null));
			Get<MenuItem>(form, "menuItemExport").PerformClick();
			Assert.Equal(OrderRows, File.ReadAllLines(file));
			Assert.Equal("Export as CSV", shown.Last());
		}
	}

	[Fact]
	public void InfoOpensFromHelpMenuAndOkClosesIt()
	{
		using (MainForm form = new MainForm())
		{
			form.Show();
			Form info = null;
			Answer(f => { info = f; Get<Button>(f, "buttonOK").PerformClick(); });
			Get<MenuItem>(form, "menuItemInfo").PerformClick();
			Assert.IsType<Info>(info);
			// OK closes the dialog, so it is hidden once ShowDialog returns.
			Assert.False(info.Visible);
		}
	}

	/// <summary>
	/// Steps are queued before the click, because PerformClick blocks inside any modal dialog until
	/// the timer answers it.
	/// </summary>
	MainForm ShowMessage(string message, params Action<Form>[] steps)
	{
		MainForm form = new MainForm();
		form.Show();
		Get<TextBox>(form, "textBoxMessage").Text = message;
		Answer(steps);
		Get<Button>(form, "buttonShow").PerformClick();
		return form;
	}

	FieldContainer Choose(Action<Form> step, string version)
	{
		using (XmlVersion xmlVersion = new XmlVersion())
		{
			Answer(step);
			xmlVersion.ShowDialog();
			Assert.Equal(version, xmlVersion.GetxmlFile());
			return new FieldContainer(xmlVersion.GetxmlReader());
		}
	}

	static T Get<T>(object owner, string field)
	{
		// GetField returns null for a wrong name, and GetValue then throws NullReferenceException.
		return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	static void Apply(Form xmlVersion)
	{
		Get<Button>(xmlVersion, "Apply").PerformClick();
	}

	static Action<Form> Pick(string radioButton)
	{
		return f => { Get<RadioButton>(f, radioButton).Checked = true; Apply(f); };
	}

	/// <summary>Accepts a message box, or a file dialog with the given file name.</summary>
	static Action<Form> Accept(string fileName)
	{
		return f =>
		{
			if (fileName != null)
				f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = fileName;
			f.AcceptButton.PerformClick();
		};
	}

	/// <summary>Answers the modal windows that open from now on, one step a window, in order.</summary>
	void Answer(params Action<Form>[] steps)
	{
		Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
		Form last = null;
		// A Windows Forms timer ticks on the UI thread, so it keeps firing inside a modal dialog's
		// message loop.
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += delegate
		{
			Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
			// Comparing with last keeps one window from getting two steps. A window that comes
			// back on top after another closes is answered again.
			if (top == null || top == last || !top.Modal || !top.Visible)
				return;
			last = top;
			shown.Add(top.Text);
			Action<Form> step = queue.Dequeue();
			if (queue.Count == 0)
				timer.Stop();
			// BeginInvoke lets the tick return first, and the step then runs from the window's
			// message loop.
			top.BeginInvoke((MethodInvoker)delegate { step(top); });
		};
		timer.Start();
	}
}
