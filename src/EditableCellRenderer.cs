/*
 * Editable text cell renderer that shortens long text with a trailing ellipsis and stores a
 * caller-set column number.
 */
using Gtk;
using Pango;

namespace Hipo {
	internal class EditableCellRenderer : CellRendererText
	{
		private int column;
	
		public EditableCellRenderer() 
		{
			this.Editable = true;
			this.Ellipsize = EllipsizeMode.End;
		}
		
		public int Column {
			set {
				this.column = value;
			}
			get {
				return column;
			}
		}
	}
}
