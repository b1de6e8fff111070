using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WaveFront.Tests;

/// <summary>
/// Answers the modal dialogs that open while an action runs, as a user would: each step gets the
/// next dialog, sets its controls and presses a button. A dialog with no step left is closed and
/// fails the test; the progress dialog CalcExecForm closes itself.
/// </summary>
public static class UI
{
	public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

	/// <summary>
	/// Clicks the button of that name, or else of that text.
	/// </summary>
	public static void Press(Form form, string button = "buttonOK")
	{
		Button[] buttons = form.Controls.Find(button, true).OfType<Button>().ToArray();
		(buttons.Length > 0 ? buttons[0] : All(form).OfType<Button>().First(b => b.Text == button)).PerformClick();
	}

	static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

	/// <summary>
	/// Answers a file dialog with the path typed as its file name and its Open or Save button.
	/// </summary>
	public static Action<Form> ChooseFile(string path) => form =>
	{
		Label label = All(form).OfType<Label>().First(l => l.Text == "File name:");
		All(form).OfType<ComboBox>().First(c => Math.Abs(c.Top - label.Top) < 10).Text = path;
		Press(form, All(form).OfType<Button>().Any(b => b.Text == "Open") ? "Open" : "Save");
	};

	public static Action<Form> Ok<T>(Action<T> fill = null) where T : Form => form =>
	{
		fill?.Invoke(Assert.IsType<T>(form));
		Press(form);
	};

	/// <summary>
	/// Closes a message box, keeping its caption in the list given.
	/// </summary>
	public static Action<Form> Message(List<string> captions, string answer = "OK") => form =>
	{
		captions.Add(form.Text);
		Press(form, answer);
	};

	public static void Answering(Action action, params Action<Form>[] steps)
	{
		Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
		HashSet<Form> seen = new HashSet<Form>();
		List<Exception> errors = new List<Exception>();
		bool done = false;
		void Schedule()
		{
			Timer timer = new Timer { Interval = 30 };
			timer.Tick += (s, e) =>
			{
				timer.Dispose();
				if (done) return;
				Schedule();
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f) && f is not LightWaveCLR.Browser.CalcExecForm);
				if (form == null) return;
				seen.Add(form);
				try
				{
					if (queue.Count == 0) throw new InvalidOperationException($"unexpected dialog {form.GetType().Name} '{form.Text}'");
					queue.Dequeue()(form);
				}
				catch (Exception error)
				{
					errors.Add(error);
					form.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
		}
		Schedule();
		try
		{
			action();
		}
		finally
		{
			done = true;
		}
		if (errors.Count > 0) throw new AggregateException(errors);
		Assert.Empty(queue);
	}
}
