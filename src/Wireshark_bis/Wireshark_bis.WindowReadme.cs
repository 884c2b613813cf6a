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
			// 4 is WindowPosition.CenterOnParent.
			this.WindowPosition = ((global::Gtk.WindowPosition)(4));
			// Container child Wireshark_bis.WindowReadme.Gtk.Container+ContainerChild
			this.GtkScrolledWindow = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = ((global::Gtk.ShadowType)(1));
			// Container child GtkScrolledWindow.Gtk.Container+ContainerChild
			this.textview4 = new global::Gtk.TextView ();
			this.textview4.CanFocus = true;
			this.textview4.Name = "textview4";
			// 2 is WrapMode.Word, so long paragraphs break between words. Without it, the text
			// could scroll horizontally.
			this.textview4.WrapMode = ((global::Gtk.WrapMode)(2));
			// Indent is in pixels and applies to the first line of each paragraph.
			this.textview4.Indent = 24;
			this.GtkScrolledWindow.Add (this.textview4);
			this.Add (this.GtkScrolledWindow);
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 593;
			this.DefaultHeight = 476;
			this.Show ();
		}
	}
}
