/*
 * Designer layout for the closing window. It places a label, a Close button and an image at fixed
 * pixel positions, shows the window, and then connects the handlers to the methods in the other
 * part of the class.
 */
namespace Wireshark_bis
{
	public partial class WindowClose
	{
		private global::Gtk.Fixed fixed1;

		private global::Gtk.Label label1;

		private global::Gtk.Button button1;

		private global::Gtk.Image image1;

		protected virtual void Build ()
		{
			// Build is called from the constructor, and this one-time hook runs before any widget
			// is made.
			global::Stetic.Gui.Initialize (this);
			// Widget Wireshark_bis.WindowClose
			this.Name = "Wireshark_bis.WindowClose";
			this.Title = global::Mono.Unix.Catalog.GetString ("WindowClose");
			// With no transient parent set, CenterOnParent falls back to normal placement.
			this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
			// Container child Wireshark_bis.WindowClose.Gtk.Container+ContainerChild
			this.fixed1 = new global::Gtk.Fixed ();
			this.fixed1.Name = "fixed1";
			// A Fixed without its own window draws on the toplevel's window.
			this.fixed1.HasWindow = false;
			// Container child fixed1.Gtk.Fixed+FixedChild
			this.label1 = new global::Gtk.Label ();
			this.label1.Name = "label1";
			this.label1.LabelProp = global::Mono.Unix.Catalog.GetString ("Nous vous remercions pour avoir utilisé Wireshark Bis! \nJoyeux Fêtes et à bientôt!");
			this.label1.Justify = global::Gtk.Justification.Center;
			this.fixed1.Add (this.label1);
			// The indexer gives the child record for a widget that was just added. Setting X and Y
			// on that record moves the widget to those pixel coordinates.
			global::Gtk.Fixed.FixedChild w1 = ((global::Gtk.Fixed.FixedChild)(this.fixed1 [this.label1]));
			w1.X = 30;
			w1.Y = 23;
			// Container child fixed1.Gtk.Fixed+FixedChild
			this.button1 = new global::Gtk.Button ();
			this.button1.CanFocus = true;
			this.button1.Name = "button1";
			this.button1.UseUnderline = true;
			this.button1.Label = global::Mono.Unix.Catalog.GetString ("Close");
			this.fixed1.Add (this.button1);
			global::Gtk.Fixed.FixedChild w2 = ((global::Gtk.Fixed.FixedChild)(this.fixed1 [this.button1]));
			w2.X = 180;
			w2.Y = 96;
			// Container child fixed1.Gtk.Fixed+FixedChild
			this.image1 = new global::Gtk.Image ();
			this.image1.Name = "image1";
			this.fixed1.Add (this.image1);
			global::Gtk.Fixed.FixedChild w3 = ((global::Gtk.Fixed.FixedChild)(this.fixed1 [this.image1]));
			w3.X = 342;
			w3.Y = 112;
			this.Add (this.fixed1);
			// ShowAll makes the children visible before Show maps the window, so the contents
			// appear when the window does.
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			// These sizes apply only when the window is first shown, and the user can resize it
			// afterward.
			this.DefaultWidth = 432;
			this.DefaultHeight = 172;
			this.Show ();
			// Both handlers are connected after Show, so they are in place before any user input
			// can reach the window.
			this.DeleteEvent += new global::Gtk.DeleteEventHandler (this.OnDeleteEvent);
			this.button1.Clicked += new global::System.EventHandler (this.OnButton1Clicked);
		}
	}
}
