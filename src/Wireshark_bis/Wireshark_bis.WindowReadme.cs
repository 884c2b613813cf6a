/*
 * Designer layout for the readme window. It puts one word-wrapping TextView inside a shadowed
 * ScrolledWindow and shows the window. The constructor in the other part of the class then fills
 * the text view's buffer.
 */
namespace Wireshark_bis
{
	public partial class WindowReadme
	{
		private global::Gtk.ScrolledWindow GtkScrolledWindow;

		private global::Gtk.TextView textview4;

		protected virtual void Build ()
		{
			global::Stetic.Gui.Initialize (this);
			// Widget Wireshark_bis.WindowReadme
			this.Name = "Wireshark_bis.WindowReadme";
			this.Title = global::Mono.Unix.Catalog.GetString ("WindowReadme");
			this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
			// Container child Wireshark_bis.WindowReadme.Gtk.Container+ContainerChild
			this.GtkScrolledWindow = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
			// Container child GtkScrolledWindow.Gtk.Container+ContainerChild
			this.textview4 = new global::Gtk.TextView ();
			this.textview4.CanFocus = true;
			this.textview4.Name = "textview4";
			// Word wrapping keeps long paragraphs within the view's width, so only vertical
			// scrolling is needed.
			this.textview4.WrapMode = global::Gtk.WrapMode.Word;
			// A positive Indent indents every line of each paragraph by 24 pixels.
			this.textview4.Indent = 24;
			// A TextView scrolls natively, so it goes straight into the ScrolledWindow with no
			// viewport.
			this.GtkScrolledWindow.Add (this.textview4);
			this.Add (this.GtkScrolledWindow);
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			// The default size is applied only on first show, and the scrolled window takes up any
			// text that does not fit.
			this.DefaultWidth = 593;
			this.DefaultHeight = 476;
			this.Show ();
		}
	}
}
