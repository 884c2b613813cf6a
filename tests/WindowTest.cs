/*
 * Exercises the trace window end to end. A fixture setup writes a two-frame trace to a temporary
 * file and runs the Python import once. Each test then builds a fresh Window and reaches its
 * private widgets through reflection to check the frame list, the layer tree, the hex view
 * highlighting, the help window and the window opened on close. Every test destroys the windows it
 * opens, so top-level lookups in later tests find a single match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Gtk;
using NUnit.Framework;

namespace Wireshark_bis.Tests
{
	[TestFixture]
	public class WindowTest
	{
		// Un SYN TCP sur IPv4 (74 octets) puis une trame ARP (42 octets), avec du texte autour
		const string Trace = "Frame 1: 74 bytes\n" +
			"0000   66 77 88 99 aa bb 00 11 22 33 44 55 08 00 45 00   fw......\"3DU..E.\n" +
			"0010   00 3c 1c 46 40 00 40 06 26 e9 c0 a8 01 0a 5d b8   .<.F@.@.&.....].\n" +
			"0020   d8 22 c0 00 00 50 00 00 03 e8 00 00 00 00 a0 02   .\"...P..........\n" +
			"0030   fa f0 af 07 00 00 02 04 05 b4 04 02 08 0a 00 01   ................\n" +
			"0040   e2 40 00 00 00 00 01 03 03 07   .@........\n\n" +
			"Frame 2: 42 bytes\n" +
			"0000   ff ff ff ff ff ff 00 11 22 33 44 55 08 06 00 01\n" +
			"0010   08 00 06 04 00 01 00 11 22 33 44 55 c0 a8 01 0a\n" +
			"0020   00 00 00 00 00 00 5d b8 d8 22\n";

		// Importation comme le fait le programme : le script Python tourne dans le dossier de l'exécutable
		[TestFixtureSetUp]
		public void Importer ()
		{
			Application.Init ();
			// Without this, the script would run in the test runner's own working directory
			// instead of the folder of the built assembly.
			Directory.SetCurrentDirectory (Path.GetDirectoryName (typeof (Window).Assembly.Location));
			// RunPython reads the shared static DataContainer.file, so it must be set and the file
			// written before the call.
			MainWindow.DataContainer.file = Path.Combine (Path.GetTempPath (), "wireshark_bis_trace.txt");
			File.WriteAllText (MainWindow.DataContainer.file, Trace);
			// Runs once for the whole fixture, and every Window built in the tests below is
			// created after this import.
			Window.RunPython ();
		}

		static T Champ<T> (object o, string nom)
		{
			// Reads a private instance field by name. A wrong name makes GetField return null and
			// this line throw NullReferenceException, and a wrong T fails the cast.
			return (T)o.GetType ().GetField (nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (o);
		}

		[Test]
		public void ImportListsFramesAndDoubleClickHighlightsBytes ()
		{
			var w = new Window ();
			var liste = (NodeView)Champ<ScrolledWindow> (w, "scrolledwindow4").Child;
			var trames = liste.NodeStore.Cast<Window.MyTreeNode> ().ToList ();
			Assert.AreEqual (2, trames.Count);
			Assert.AreEqual (new[] { "192.168.1.10", "93.184.216.34", "74", "TCP" },
				new[] { trames[0].Source, trames[0].Destination, trames[0].Length, trames[0].Protocol });
			// The ARP frame has no IPv4 header, and the import is expected to keep it with
			// question-mark placeholders rather than drop it.
			Assert.AreEqual (new[] { "???.???.???.???", "???.???.???.???", "?", "???" },
				new[] { trames[1].Source, trames[1].Destination, trames[1].Length, trames[1].Protocol });

			// Selecting the first row, the TCP frame, is what the following checks rely on to fill
			// the layer tree and hex view.
			liste.Selection.SelectPath (new TreePath ("0"));
			var arbre = Champ<TreeView> (w, "treeview1");
			var couches = new List<string> ();
			TreeIter iter;
			// Walks only the top-level rows, one per layer, and child fields are not visited.
			for (bool ok = arbre.Model.GetIterFirst (out iter); ok; ok = arbre.Model.IterNext (ref iter))
				couches.Add ((string)arbre.Model.GetValue (iter, 0));
			Assert.AreEqual (new[] { "Ethernet II", "Internet Protocol Version 4", "Transmission Control Protocol" }, couches);
			var hexa = Champ<TextView> (w, "textview1");
			StringAssert.StartsWith ("0000\t66\t77\t88", hexa.Buffer.Text);

			// Row "1" is the IPv4 layer, whose bytes 14 to 33 are the 20 bytes right after the
			// 14-byte Ethernet header.
			Assert.AreEqual (Enumerable.Range (14, 20), OctetsMisEnEvidence (arbre, hexa, "1"));
			// Flags TCP : octets 46 et 47, la plage finit sur une ligne de 16 octets
			Assert.AreEqual (new[] { 46, 47 }, OctetsMisEnEvidence (arbre, hexa, "2:5"));
			w.Destroy ();
		}

		// Active une ligne de l'arborescence comme un double-clic et rend les octets mis en évidence
		static List<int> OctetsMisEnEvidence (TreeView arbre, TextView hexa, string chemin)
		{
			// Expanding first makes child paths such as "2:5" reachable, so they can be selected
			// and activated.
			arbre.ExpandAll ();
			arbre.Selection.SelectPath (new TreePath (chemin));
			// Raises the row-activated signal that a double-click would send, and the test expects
			// the highlight to follow from it.
			arbre.ActivateRow (new TreePath (chemin), arbre.Columns[0]);
			TextTag tag = hexa.Buffer.TagTable.Lookup ("");
			var octets = new List<int> ();
			// Chaque ligne fait 54 caractères : l'offset et une tabulation, puis 3 caractères par octet
			for (int i = 0; i < hexa.Buffer.CharCount; i++) {
				if (!hexa.Buffer.GetIterAtOffset (i).HasTag (tag))
					continue;
				// The offset column and its tab, positions 0 to 4, must never carry the tag.
				Assert.GreaterOrEqual (i % 54, 5, "offset mis en évidence à la ligne " + i / 54);
				if (i % 54 < 52 && (i % 54 - 5) % 3 == 0)
					octets.Add (i / 54 * 16 + (i % 54 - 5) / 3);
			}
			return octets;
		}

		[Test]
		public void OpenReadmeShowsHelpText ()
		{
			var w = new Window ();
			// The menu item is found by its UIManager path and activated directly, as a click
			// would.
			var menu = Champ<UIManager> (w, "UIManager").GetWidget ("/menubar3/HelpAction/OpenREADMEAction");
			((MenuItem)menu).Activate ();
			// Single fails if no help window opened or if one from another test was left open.
			var aide = Window.ListToplevels ().OfType<WindowReadme> ().Single ();
			string texte = Champ<TextView> (aide, "textview4").Buffer.Text;
			StringAssert.StartsWith ("Wireshark Bis\n", texte);
			StringAssert.Contains ("Lire le fichier HOWTO", texte);
			StringAssert.Contains ("\nContact Support\n", texte);
			StringAssert.EndsWith ("paul.durand@university.example", texte);
			aide.Destroy ();
			w.Destroy ();
		}

		[Test]
		public void ClosingWindowOpensWindowClose ()
		{
			var w = new Window ();
			// Sends a Delete event, as the window manager does when the window is closed.
			w.ProcessEvent (Gdk.EventHelper.New (Gdk.EventType.Delete));
			// Exactly one WindowClose must exist after the event.
			var fin = Window.ListToplevels ().OfType<WindowClose> ().Single ();
			fin.Destroy ();
			w.Destroy ();
		}
	}
}
