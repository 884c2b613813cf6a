using System;
using Gtk;

namespace Wireshark_bis
{
	public partial class MainWindow : Gtk.Window
	{
		/// <summary>
		/// Chemin du fichier trace choisi, que Window.RunPython passe au script Python.
		/// </summary>
		public static class DataContainer
		{
			public static string file;
		}

		public MainWindow () : 
				base (Gtk.WindowType.Toplevel)
		{
			this.Build ();
		}

		// Importation du fichier trace puis ouverture de Wireshark_bis
		protected void OnButton1Clicked (object sender, EventArgs e)
		{
			Window.ImporterTrame (this);
		}

		// Fermer la première fenêtre quitte l'application
		protected void OnDeleteEvent (object o, DeleteEventArgs args)
		{
			Application.Quit ();
		}
	}
}
