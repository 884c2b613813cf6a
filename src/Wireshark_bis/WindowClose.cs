/*
 * A top-level closing window. Its Build wiring sends both the Close button and the window's delete
 * event to Application.Quit.
 */
using System;
using Gtk;

namespace Wireshark_bis
{
	public partial class WindowClose : Gtk.Window
	{
		public WindowClose () : 
				base (Gtk.WindowType.Toplevel)
		{
			this.Build ();
		}

		protected void OnButton1Clicked (object sender, EventArgs e)
		{
			// Quit stops the GTK main loop, so every open window of the program goes away, not
			// only this one.
			Application.Quit ();
		}

		protected void OnDeleteEvent (object o, DeleteEventArgs args)
		{
			// Closing from the title bar does the same as the button, so the delete event needs no
			// return value.
			Application.Quit ();
		}
	}
}
