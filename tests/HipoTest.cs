using System;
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

		[Test]
		public void RunListsArgumentsAndEditsARow ()
		{
			string before = null, after = null;
			GLib.Timeout.Add (200, delegate {
				foreach (Window w in Window.ListToplevels ()) {
					if (!(w.Child is ScrolledWindow))
						continue;
					TreeView tree = (TreeView) ((ScrolledWindow) w.Child).Child;
					before = Row (tree.Model, 0) + "," + Row (tree.Model, 1);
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
	}
}
