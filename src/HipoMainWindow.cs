/*
 * Loads the mainWindow widget from hipo.glade, lists each command-line argument as a row in an
 * editable Name column, and writes edits back into the list store. CreateWindow blocks in
 * Application.Run until the window is closed.
 */
using Gtk;
using Glade;

namespace Hipo {
	public class HipoMainWindow {
		[Widget] Window mainWindow;
		[Widget] TreeView treeView;
		ListStore store;

		public void CreateWindow (string[] args)
		{
			Application.Init ("hipo", ref args);
			Glade.XML gxml = new Glade.XML (null, "hipo.glade", "mainWindow", null);
			gxml.Autoconnect (this);

			store = new ListStore (typeof (string));
			foreach (string name in args)
				store.AppendValues (name);
			treeView.Model = store;

			EditableCellRenderer renderer = new EditableCellRenderer ();
			renderer.Column = 0;
			renderer.Edited += OnEdited;
			treeView.AppendColumn ("Name", renderer, "text", renderer.Column);

			mainWindow.DeleteEvent += delegate { Application.Quit (); };
			mainWindow.ShowAll ();
			Application.Run ();
		}

		void OnEdited (object o, EditedArgs args)
		{
			TreeIter iter;
			store.GetIter (out iter, new TreePath (args.Path));
			// The renderer's Column, set to 0 in CreateWindow, picks which store column receives
			// the edited text.
			store.SetValue (iter, ((EditableCellRenderer) o).Column, args.NewText);
		}
	}
}
