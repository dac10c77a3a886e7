using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Security.Tests
{
	/// <summary>Answers the modal dialogs that a call opens, for tests of forms under Xvfb.</summary>
	static class FormDriver
	{
		public static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Runs a call that opens modal dialogs and answers them in turn: each new dialog gets the
		/// next step. Returns the dialogs that opened.
		/// </summary>
		public static List<Form> Drive(Action call, params Action<Form>[] steps)
		{
			List<Form> seen = new List<Form>();
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !seen.Contains(f));
				if (dialog == null)
					return;
				seen.Add(dialog);
				try
				{
					if (seen.Count <= steps.Length)
						steps[seen.Count - 1](dialog);
					else
						dialog.Close();
				}
				catch (Exception)
				{
					dialog.Close();
					throw;
				}
			};
			timer.Start();
			try
			{
				call();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}
	}
}
