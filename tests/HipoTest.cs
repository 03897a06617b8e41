/*
 * NUnit tests that schedule a 200 ms timeout callback and then make a blocking GTK call. The
 * callback inspects the live widgets, acts on them, and ends the blocking call. Its findings go
 * into local variables that are asserted afterwards.
 */
using System;
using System.Reflection;
using Gtk;
using NUnit.Framework;

namespace Hipo {
	[TestFixture]
	public class HipoTest {
		static string Row (TreeModel model, int n)
		{
			TreeIter iter;
			model.IterNthChild (out iter, n);
			return (string) model.GetValue (iter, 0);
		}

		static object Field (object o, string name)
		{
			return o.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (o);
		}

		[Test]
		public void RunListsArgumentsAndEditsARow ()
		{
			string before = null, after = null;
			// The callback runs once the main loop is running, and returning false makes it fire
			// only once.
			GLib.Timeout.Add (200, delegate {
				foreach (Window w in Window.ListToplevels ()) {
					if (!(w.Child is ScrolledWindow))
						continue;
					TreeView tree = (TreeView) ((ScrolledWindow) w.Child).Child;
					before = Row (tree.Model, 0) + "," + Row (tree.Model, 1);
					// Path "1" is the second row, so "Two" should become "Three" while row 0 stays
					// "One".
					GLib.Signal.Emit (tree.Columns [0].CellRenderers [0], "edited", "1", "Three");
					after = Row (tree.Model, 0) + "," + Row (tree.Model, 1);
				}
				Application.Quit ();
				return false;
			});
			new HipoMain ().Run (new string [] { "One", "Two" });
			Assert.AreEqual ("One,Two", before);
			Assert.AreEqual ("One,Three", after);
		}

		/// <summary>
		/// Returns A, whose inner exception is B, whose inner exception is C, each thrown so it has
		/// a stack trace.
		/// </summary>
		static Exception Nested ()
		{
			try {
				try {
					try {
						throw new Exception ("C");
					} catch (Exception c) {
						throw new Exception ("B", c);
					}
				} catch (Exception b) {
					throw new Exception ("A", b);
				}
			} catch (Exception a) {
				return a;
			}
		}

		[Test]
		public void ErrorDialogShowsMessageAndTrace ()
		{
			Application.Init ();
			HipoMain main = new HipoMain ();
			Exception e = Nested ();
			string message = null, trace = null;
			bool shown = false;
			GLib.Timeout.Add (200, delegate {
				Label label = (Label) Field (main, "message");
				TextView view = (TextView) Field (main, "stackTrace");
				Dialog dialog = (Dialog) Field (main, "errorDialog");
				message = label.Text;
				trace = view.Buffer.Text;
				shown = label.IsMapped && view.IsMapped;
				((Button) dialog.ActionArea.Children [0]).Click ();
				return false;
			});
			main.UnhandledExceptionHandler (e);
			string separator = "\n::End of inner stack trace::\n";
			Assert.AreEqual ("A : B : C", message);
			// Traces run innermost first: C, then B, then A, joined by the separator.
			Assert.AreEqual (e.InnerException.InnerException.StackTrace + separator + e.InnerException.StackTrace + separator + e.StackTrace, trace);
			Assert.IsTrue (shown);
		}
	}
}
