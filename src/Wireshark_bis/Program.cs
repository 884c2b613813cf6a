using System;
using Gtk;

namespace Wireshark_bis
{
	class MainClass
	{
		// Lancement de l'application : la première fenêtre demande le fichier trace à importer
		public static void Main (string[] args)
		{
			Application.Init ();
			MainWindow win = new MainWindow ();
			win.Show ();
			Application.Run ();
		}
	}
}
