/*
 * Builds the welcome window's widgets: a label and an import button at fixed pixel positions
 * inside a Fixed container. It then shows the window and hooks its two handlers. Clicking the
 * button runs OnButton1Clicked, which passes this window to Window.ImporterTrame, and closing the
 * window runs OnDeleteEvent, which quits the application.
 */
namespace Wireshark_bis
{
	public partial class MainWindow
	{
		private global::Gtk.Fixed fixed1;

		private global::Gtk.Label label1;

		private global::Gtk.Button button1;

		protected virtual void Build ()
		{
			global::Stetic.Gui.Initialize (this);
			// Widget Wireshark_bis.MainWindow
			this.Name = "Wireshark_bis.MainWindow";
			this.Title = global::Mono.Unix.Catalog.GetString ("Wireshark Bis");
			this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
			// Container child Wireshark_bis.MainWindow.Gtk.Container+ContainerChild
			this.fixed1 = new global::Gtk.Fixed ();
			this.fixed1.Name = "fixed1";
			this.fixed1.HasWindow = false;
			// Container child fixed1.Gtk.Fixed+FixedChild
			this.label1 = new global::Gtk.Label ();
			this.label1.Name = "label1";
			this.label1.LabelProp = global::Mono.Unix.Catalog.GetString ("Bienvenue dans Wireshark Bis! \nImportez un fichier texte contenant des trames.");
			this.label1.Justify = global::Gtk.Justification.Center;
			this.fixed1.Add (this.label1);
			// Coordinates go through the FixedChild wrapper the container creates on Add, so they
			// are pixels from the container's top-left corner.
			global::Gtk.Fixed.FixedChild w1 = ((global::Gtk.Fixed.FixedChild)(this.fixed1 [this.label1]));
			w1.X = 30;
			w1.Y = 23;
			// Container child fixed1.Gtk.Fixed+FixedChild
			this.button1 = new global::Gtk.Button ();
			this.button1.CanFocus = true;
			this.button1.Name = "button1";
			this.button1.UseUnderline = true;
			this.button1.Label = global::Mono.Unix.Catalog.GetString ("Import New Trame");
			this.fixed1.Add (this.button1);
			global::Gtk.Fixed.FixedChild w2 = ((global::Gtk.Fixed.FixedChild)(this.fixed1 [this.button1]));
			w2.X = 150;
			w2.Y = 96;
			this.Add (this.fixed1);
			// ShowAll on the child is needed because the Show call on the window below would leave
			// the label and button hidden.
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 432;
			this.DefaultHeight = 172;
			this.Show ();
			// Without this handler, closing the window would not stop Application.Run in Main.
			this.DeleteEvent += new global::Gtk.DeleteEventHandler (this.OnDeleteEvent);
			this.button1.Clicked += new global::System.EventHandler (this.OnButton1Clicked);
		}
	}
}
