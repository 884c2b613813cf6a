using System;
using System.IO;
using Gtk;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Pango;

namespace Wireshark_bis
{
	public partial class Window : Gtk.Window
	{

		/// <summary>
		/// One captured frame: its hex lines, its decoded layers, and the summary fields shown in
		/// the frame list.
		/// </summary>
		public class Trame
		{
			public bool trameValide;
			public List<List<string>> trame;
			public List<Analyse> analyse;
			public string src;
			public string dest;
			public string length;
			public string protocol;

			public Trame()
			{}

			public Trame(bool ok, List<List<string>> matrix)
			{
				trameValide = ok;
				trame = matrix;	
			}

			public void setSrc(string source) { src = source; }

			public void setDest (string destination) { dest = destination; }

			public void setLength (string longueur) { length = longueur; }

			public void setProtocol (string protocole) { protocol = protocole; }

			public void setTrame( List<List<string>> matrix, bool ok )
			{
				// ToList copies the outer list so the caller can Clear its own list afterwards, as
				// ParserTrame does; the inner lists are still shared.
				trame = matrix.ToList();
				trameValide = ok;
			
			}

			public void setAnalyse ( List<Analyse> liste_analyses)
			{
				// The copy matters because ParserAnalyse clears and reuses the same list for the
				// next frame.
				analyse = liste_analyses.ToList();
			}
		}

		/// <summary>
		/// One decoded layer or field line; Level is its indentation depth starting at 1, and debut
		/// and fin are byte indices into the frame.
		/// </summary>
		public class Analyse
		{
			public int Level;
			public string Nom;
			public int debut;
			public int fin;

			public Analyse()
			{}
			public Analyse (int level, string nom)
			{
				Level = level;
				Nom = nom;
			}
			public void setDebut (int Debut)
			{
				debut = Debut;
			}
				
			public void setFin (int Fin)
			{
				fin=Fin;
			}
				
		}

		/// <summary>
		/// Column numbers here must match the attribute indices used by the AppendColumn calls in
		/// afficherTableau1.
		/// </summary>
		[TreeNode (ListOnly=true)]
		public class MyTreeNode : TreeNode {

			private string src;
			private string dest;
			private string length;
			private string protocol;

			[TreeNodeValue (Column=0)]
			public string No;


			public MyTreeNode (string no, string src, string dest, string length, string protocol) {
				No = no;
				this.src = src;
				this.dest = dest;
				this.length = length;
				this.protocol = protocol;
			}


			[TreeNodeValue(Column=1)]
			public string Source {
				get {
					return src;
				}
			}

			[TreeNodeValue(Column=2)]
			public string Destination {
				get {
					return dest;
				}
			}

			[TreeNodeValue(Column=3)]
			public string Length {
				get {
					return length;
				}
			}

			[TreeNodeValue(Column=4)]
			public string Protocol {
				get {
					return protocol;
				}
			}
		}

		/// <summary>
		/// Pairs a tree row with the row it was appended under, so a parent can later be looked up
		/// by child.
		/// </summary>
		public class MyNode {
			public TreeIter node;
			public TreeIter parent;

			public MyNode (){}

			public MyNode (TreeIter parent, TreeIter node)
			{
				this.node = node;
				this.parent = parent;
			}
		}

		private NodeStore store;
		private int ID;
		/// <summary>
		/// Field initializer, so the capture file is read before the constructor body and Build
		/// run; a missing file fails window creation.
		/// </summary>
		List<Trame> trames = ParserTrame ();

		public Window () : base(Gtk.WindowType.Toplevel)
		{
			Build ();
			afficherTableau1();
		}

		protected void OnDeleteEvent (object o, DeleteEventArgs args)
		{
			// Ouverture de la fenêtre de dialogue "Exit"
			(new WindowClose()).Show();

		}


		protected void buttonTableau_Click (object o, EventArgs e) { /* Pas utilisé */ }


		// Affichage du NodeView contenant des informations fixe permettant d'identifier la trame
		protected void afficherTableau1()
		{

			// Reading Store builds a fresh NodeStore and reparses out.txt on every access; this
			// method reads it twice.
			Gtk.NodeView view = new Gtk.NodeView (Store);
			scrolledwindow4.Add (view);
			view.AppendColumn ("No", new Gtk.CellRendererText (), "text", 0);
			view.AppendColumn ("Source", new Gtk.CellRendererText (), "text", 1);
			view.AppendColumn ("Destination", new Gtk.CellRendererText (), "text", 2);
			view.AppendColumn ("Length", new Gtk.CellRendererText (), "text", 3);
			view.AppendColumn ("Protocol", new Gtk.CellRendererText (), "text", 4);
			view.NodeStore = Store;
			view.NodeSelection.Changed += new EventHandler (OnSelectionChanged);
			view.ShowAll();
		}


		// Affichage du Tree View permettant d'afficher les différentes couches
		public void afficherTreeView (Trame t)
		{

			// The text column is added only while the tree has no column yet, so repeated
			// selections never add a second one.
			if (treeview1.Columns.Length != 1)
			{
				TreeViewColumn col = new TreeViewColumn ();
				treeview1.AppendColumn (col);
				CellRendererText render = new CellRendererText ();
				col.PackStart (render, true);
				col.AddAttribute (render, "text", 0);
			}
			constructionTree (t);
			scrolledwindow2.ShowAll();
		}

		private void HandleSelectionGetHandler(object o, SelectionGetArgs args)
		{

		}

		// Construction du TreView
		private void constructionTree ( Trame t)
		{
			var tStore = new Gtk.TreeStore(typeof(string));
			TreeIter parent= new TreeIter();
			List<MyNode> Iteration = new List<MyNode>();
			TreeIter precedent = new TreeIter();

			// The loop starts at 1, so the first analysis entry, which setParamatres reads as the
			// length line, is never shown in the tree.
			int nombreCouche = t.analyse.Count ();


			for (int i = 1; i < nombreCouche ; i++)
			{

				/* Lecture niveau par niveau avec le level enregistré dans l'objet analyse
				 * i => Current
				 * i-1 => Precedent */
				TreeIter iter = new TreeIter();
				int Current = t.analyse[i].Level;
				int Precedent = t.analyse[i-1].Level;

				// Si Current < Precedent, on remonte au anciens niveaux en ajustant le parent
				if (Current < Precedent)
				{
					// Level 1 rows go to the root and are not recorded in Iteration, so
					// recupereParent on such a row returns an empty iterator.
					if (Current == 1)
					{
						// Si Current == 1, l'élément est ajouté à la racine
						iter = tStore.AppendValues(t.analyse[i].Nom);

					}
					else
					{

						parent = recupereParent(Iteration, precedent);
						TreeIter parenttemp = parent;

						// Each step climbs one more ancestor; with Precedent 4 and Current 2 the
						// row is attached two levels above the previous row's parent.
						for (int j = 0 ; j < Precedent-Current; j++)
						{
							parenttemp = recupereParent(Iteration, parenttemp);
						}
						iter = tStore.AppendValues(parenttemp,t.analyse[i].Nom);
						Iteration.Add(new MyNode(parenttemp,iter));

					}

				}

				// Si Current == Precedent, il reste au même niveau
				else if (Current == Precedent)
				{
					if (Precedent == 1)
					{
						iter = tStore.AppendValues(t.analyse[i].Nom);
					}
					else
					{
						parent = recupereParent(Iteration, precedent);
						iter = tStore.AppendValues(parent,t.analyse[i].Nom);
						Iteration.Add(new MyNode(parent,iter));
					}



				}

				// Sinon Current > Precedent, descend d'un niveau.
				else
				{

					// A deeper level is always nested under the previous row, even if the level
					// jumps by more than one.
					iter = tStore.AppendValues(precedent, t.analyse[i].Nom);
					Iteration.Add(new MyNode(precedent,iter));

				}
				precedent = iter;
				}
			treeview1.Model = tStore;
		}


		// Lancement du scritp python avec le nom du fichier comme paramètre
		public static void RunPython ()
		{

			var proc = new Process
			{
				StartInfo = new ProcessStartInfo
				{
					FileName = "python3",
					Arguments = string.Format("{0} \"{1}\"", "Wireshark.py", MainWindow.DataContainer.file.Replace("\"", "\\\"")),
					UseShellExecute = false,
					RedirectStandardOutput = true,
				}
			};
			proc.Start();
			// Standard output is read to the end before WaitForExit; reversing the order can block
			// once the redirected pipe fills.
			proc.StandardOutput.ReadToEnd();
			proc.WaitForExit();
		}

		// Récupération du père d'un noeud donné
		public TreeIter recupereParent(List<MyNode> liste, TreeIter noeud)
		{

			// Returned when the node is not found, including for root rows, which makes
			// AppendValues add at the root.
			TreeIter parent = new TreeIter();
			
			foreach (MyNode m in liste)
			{
				if (noeud.Equals(m.node))
				{

					return m.parent;
				}
			}
			
			return parent;
		}



		/* Stockage du NodeStore, nécessaire pour l'implémentation de NodeView
		 *  No - Source - Destination - Longueur - Protocol */
		Gtk.NodeStore Store
		{
			get {
				store = new Gtk.NodeStore (typeof (MyTreeNode));
				// Summary fields come from the analysis, so ParserAnalyse must fill every frame
				// before setParamatres reads it.
				ParserAnalyse (trames);

				for (int i =0 ; i < trames.Count(); i++)
				{

					setParamatres(trames[i]);
					// No is the 1-based frame index; OnSelectionChanged subtracts 1 to get back to
					// the list position.
					store.AddNode (new MyTreeNode((i+1).ToString(),trames[i].src,trames[i].dest,trames[i].length,trames[i].protocol));
				}
				return store;
			}
		}

		// Lors du clique sur une NodeView
		void OnSelectionChanged (object o, EventArgs args)
		{
			// Une sélection vidée (Ctrl+clic sur la ligne choisie) n'a pas de trame à afficher
			if (((NodeSelection)o).SelectedNode == null)
				return;
			// Trame parcouru grace au ID du NodeView (No dans le NodeView)
			ParserAnalyse(trames);
			// ID is kept so row activation in the layer tree knows which frame's bytes to
			// highlight.
			int indice_Trame = Convert.ToInt32(((MyTreeNode)(((NodeSelection)o).SelectedNode)).No)-1;
			ID = indice_Trame;

			// Efface complétement le TreeView
			treeview1.Data.Clear();
			afficherTreeView (trames[indice_Trame]);
			writeTrame (trames[indice_Trame]);

			// On retire toute la mise en évidence
			TextIter debut, fin;
			textview1.Buffer.GetBounds(out debut, out fin);
			textview1.Buffer.RemoveAllTags(debut,fin);

			scrolledwindow2.ShowAll();
		}


		// Ecriture de la Trame dans le TextView
		public void writeTrame( Trame t)
		{

			TextTag caseTag = new TextTag("");

			caseTag.Background = "#7375A9";
			caseTag.Foreground = "white";
			caseTag.Weight = Weight.Bold;

			// Le tag "" n'est ajouté qu'une fois : la table refuse un second tag du même nom
			if (textview1.Buffer.TagTable.Lookup("") == null)
				textview1.Buffer.TagTable.Add(caseTag);

			string concatTrame = "";

			// Each hex line is joined with tabs and ends with a space and newline; getCharOffset's
			// 54-character line width depends on this layout.
			for (int i = 0 ; i < t.trame.Count() ; i++)
			{
				concatTrame += String.Join("\t", t.trame[i]) + " \n";
			}
			textview1.Buffer.Text = concatTrame;

			textview1.ShowAll();
		}

		// Parsing de l'analyse de out.txt pour les mettres dans l'objet Analyse
		private void ParserAnalyse( List<Trame> ListeTrame )
		{
			int nCouche;
			int NoTrame = 0;
			bool premier = true;
			StreamReader s_out = new StreamReader(System.IO.Path.GetFullPath("out.txt"));
			string line;

			List<Analyse> liste_analyse = new List<Analyse>();

			//Passe les deux premières lignes
			line = s_out.ReadLine();
			line = s_out.ReadLine();

			while ( (line = s_out.ReadLine()) != null)
			{

				if (line != "")
				{

					// A leading '*' closes a frame, except before any layer line has been read, so
					// a leading marker does not create an empty frame.
					if (line[0] == '*' && (!premier)) {

						/* Fin de la trame
						 *  On met la liste d'analyses dans l'objet Analyse correspondante */
						ListeTrame[NoTrame].setAnalyse( liste_analyse);
						NoTrame ++;
						// Clear is safe only because setAnalyse copied the list just before.
						liste_analyse.Clear();

					}

					else
					{

						/* Calcul du Level en fonction de la tabulation, On supprime les tabulations pour mettre directement les noms des analyses
						 * L'objet Analyse est ajouté à la liste d'analyse correspondante*/
						nCouche = line.Count(c => c == '\t');
						string element = line.Replace("\t", "");
						liste_analyse.Add(new Analyse (nCouche+1, element));
						premier = false;
					}
				}

			}
			// The last frame has no closing marker, so its layers are stored after the loop.
			ListeTrame[NoTrame].setAnalyse( liste_analyse);

		}

		// Parsing de .trames_gui.txt -> Objet Trame
		public static List<Trame> ParserTrame ()
		{

			List<Trame> multipleTrame = new List<Trame>();
			StreamReader s = new StreamReader(System.IO.Path.GetFullPath(".trames_gui.txt"));
			string line;
			int numeroLigne = 0;
			Trame trame = new Trame();
			List<List<string>> lignes = new List<List<string>>();
			bool trameValide = true;
			// Reading stops at the first empty line as well as at end of file, so later frames are
			// ignored.
			while( (line = s.ReadLine()) != null && line != "")
			{

				/* Si l'une des trames n'est pas valide, le fichier .trames_gui.txt affiche !!!!
				 * Sinon * en fin de trame
				 * Sinon, imprime la trame dans la liste de liste de chaines de caractères
				 */
				if (line == "!!!!")
				{
					trameValide = false;
				}
				else if (line == "*")
				{

					numeroLigne = 0;
					trame.setTrame(lignes,trameValide);
					multipleTrame.Add(trame);
					trameValide = true;
					trame = new Trame();
					lignes.Clear();
				}
				else
				{
					lignes.Add(new List<string>());
					string[] octets=line.Split(' ');
					for (int i=0; i<octets.Length; i++){
						lignes[numeroLigne].Add(octets[i]);
					}
					numeroLigne++;

				}

			}
			return multipleTrame;
		}

		// Retourne l'offset de la position du char dans le buffer ( 5 est l'offset de départ)

		private int getCharOffset(Trame t, int debut)
		{
			// Each dump line holds 16 bytes and is 54 characters wide, with 5 characters before
			// the first byte and 3 per byte; byte 18 maps to 54 + 5 + 6 = 65.
			int ligne = (debut / 16);
			int colonne = debut % 16;
			return ligne*54+5+3*colonne;
		}

		// Selection des octets en fonction du début et de la fin des valeurs 

		private void selectOctets(Trame t, int debut, int fin)
		{
			/* Récuperation de l'offset correspondant au début du TextBuffer */
			int DebutChar = getCharOffset(t, debut);
			// The highlight ends after the two hex digits of the last selected byte, fin-1.
			int FinChar = getCharOffset(t,fin-1)+2;
			TextIter DebutSelection = textview1.Buffer.GetIterAtOffset ( DebutChar );
			TextIter FinSelection = textview1.Buffer.GetIterAtOffset (FinChar);

			int ligneFin = (fin-1) / 16;
			int ligneDebut = debut / 16;

			if (ligneFin == ligneDebut)
			{
				textview1.Buffer.ApplyTag("", DebutSelection, FinSelection);
				return;
			}

			/* textview1.Buffer.GetIterAtOffset(X)
			 * --> Prend X numero du Char
			 * --> On atteint la fin de la ligne (Début Ligne 0) + 53 + 0x10 
			 * --> 54 * (Numero de ligne) + 5 (premier offset) */

			TextIter DebutLigne = textview1.Buffer.GetIterAtOffset ((ligneDebut+1)*54);
			// On a multi-line selection the first line is tagged to its end and the last line from
			// its first byte.
			TextIter FinLigne = textview1.Buffer.GetIterAtOffset(ligneFin*54+5);


			textview1.Buffer.ApplyTag("", DebutSelection, DebutLigne);
			textview1.Buffer.ApplyTag("", FinLigne, FinSelection);

			/* Si Ligne de Debut et Fin sont séparé par plusieurs lignes
			 * exemple : 11-49
			 * Avec 0 = Debut
			 * et 4 = Fin */
			while ( ligneFin-ligneDebut != 1)
			{
				DebutLigne = textview1.Buffer.GetIterAtOffset((ligneDebut+1)*54+5);
				FinLigne = textview1.Buffer.GetIterAtOffset((ligneDebut+1)*54+53);
				ligneDebut++;
				textview1.Buffer.ApplyTag("", DebutLigne, FinLigne);
			}
		}

		// Parsing Source, Dest, Protocol et longueur
		private void setParamatres(Trame t)


		{

		int nombreCouche = t.analyse.Count();
		// The first analysis line starts with the frame length.
		string[] s = t.analyse[0].Nom.Split(' ');
		t.setLength(s[0]);



		// Frames with fewer than 21 layer lines (no addresses at 19 and 20) get placeholder summary
		// fields.
		if (nombreCouche > 20)
		{
			bool http = false;

			foreach (Analyse a in t.analyse)
			{

				if (a.Nom.Contains("Hypertext"))
				{
					http = true;
					break;
				}


			}
			string[] protocoles;

			if (http)
			{
				t.setProtocol("HTTP");
			}
			else
			{

				// The fixed indices 17, 19 and 20 assume the script's line order; the protocol is
				// the second-to-last word and the addresses are the last word.
				protocoles = t.analyse[17].Nom.Split(' ');

				t.setProtocol(protocoles[protocoles.Length-2]);
			}

			string[] src = t.analyse[19].Nom.Split(' ');
			t.setSrc(src[src.Length-1]);

			var dest =  t.analyse[20].Nom.Split(' ');
			t.setDest(dest[dest.Length-1]);

		}
		else
		{
			t.setSrc("???.???.???.???");
			t.setDest("???.???.???.???");
			t.setProtocol("???");
			t.setLength("?");
		}
	}

		/* 
		 * | Import New Trame |
		 * 
		 * Lors du clique sur l'option importer un fichier, on nous demande de choisir un fichier texte
		 */
		protected void OnImportNewTrameActionActivated (object sender, EventArgs e)
		{
			ImporterTrame (this);
		}

		// Choix du fichier trace, analyse, puis une nouvelle Window remplace la fenêtre qui l'a demandé
		public static void ImporterTrame (Gtk.Window fenetre)
		{
			FileChooserDialog fc = new Gtk.FileChooserDialog (
				"Choose the file to open",
				fenetre,
				Gtk.FileChooserAction.Open,
				"Cancel", Gtk.ResponseType.Cancel,
				"Open", Gtk.ResponseType.Accept);
			fc.SelectMultiple = false;

			Gtk.FileFilter filter = new Gtk.FileFilter ();
			filter.Name = "Text files" ;
			filter.AddPattern ("*.txt");
			fc.Filter = filter;

			if (fc.Run() == (int)ResponseType.Accept)
			{
				FileStream f = File.OpenRead(fc.Filename);
				MainWindow.DataContainer.file = f.Name;
				f.Close();

				RunPython ();
                fenetre.Destroy();
                fc.Destroy();
                // A new Window rereads the capture files produced by the script; this window is
                // destroyed.
                new Window().Show();

			}
			else
			{
				fc.Destroy();
			}
		}

		/* 
		* | Select TreeView element |
		* 
		* Lors du clique sur l'un des éléments du TreeView
		* --> Mettre cellule de couleur -> Buffer.ApplyTag (Tag	caseTag, debut.FwdChar(), fin);
		*/
        protected void OnTreeview1RowActivated (object o, RowActivatedArgs args)
		{

			TreeSelection _selection = treeview1.Selection;

			ParserBouton(trames);

			TreeModel cur;
			TreeIter selected;
			TextIter debut, fin;

			textview1.Buffer.GetBounds(out debut, out fin);
			textview1.Buffer.RemoveAllTags(debut, fin);

			if (_selection.GetSelected (out cur, out selected))
			{
				// The path indices give the layer (first index) and, for depth 2, the field within
				// it.
				int[] indices =cur.GetPath(selected).Indices;
				// analyse is null for frames that out.txt did not reach.
				if (trames[ID].analyse!=null)
				{

					if (indices.Length == 1)
					{int x;
						switch (indices[0]){
							case 0 : x = findAnalyse(trames[ID],"Ethernet II", 0);

									if (x>=0){

										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									}
							break;
							case 1 : x = findAnalyse(trames[ID],"Internet Protocol Version 4",0);
									if (x>=0){

										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									}
							break;
							case 2 : x = findAnalyse(trames[ID],"Transmission",0);
									if (x>=0){

										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									}
							break;
							case 3 : x = findAnalyse(trames[ID],"Hypertext",0);
									if (x>=0){

										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									}
							break;
						}
					}
					if (indices.Length == 2)
					{

						if (indices[0] == 0) // Ethernet II
						{
							int x;
							switch(indices[1])
							{
								case 0: // Destnation; Source; Type
									x= findAnalyse(trames[ID],"Destination",0);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 1:
									x= findAnalyse(trames[ID],"Source",0);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 2:
									x= findAnalyse(trames[ID],"Type",0);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;

							}
						}

						if (indices[0] == 1) // Internet Protocol - IP
						{
							int x;
							switch(indices[1])
							{
								case 0: //Version, Source, Destination
									x = findAnalyse(trames[ID],"Version :", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 1:

									x = findAnalyse(trames[ID],"Header Length",1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 2:
									x = findAnalyse(trames[ID],"Differentiated", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 3:
									x = findAnalyse(trames[ID],"Total Length", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 4:
									x = findAnalyse(trames[ID],"Identification", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 5:
									x = findAnalyse(trames[ID],"Flags", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 6:
									x = findAnalyse(trames[ID],"Fragment offset", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 7 :
									x = findAnalyse(trames[ID],"Time", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break ;
								case 8:
									x = findAnalyse(trames[ID],"Protocol :", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 9:
									x = findAnalyse(trames[ID],"Header checksum", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 10:
									x = findAnalyse(trames[ID],"Source", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 11:
									x = findAnalyse(trames[ID],"Destination", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								// Options en fonctions (optionnel)
								case 12:
									x = findAnalyse(trames[ID],"ptions", 1);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
							}

						}

						if (indices[0] == 2) // TCP
						{
							int x;
							switch (indices[1])
							{
								case 0:
									x = findAnalyse(trames[ID],"Source Port", 2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 1:
									x = findAnalyse(trames[ID],"Destination Port",2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 2:
									x = findAnalyse(trames[ID],"Sequence",2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 3:
									x = findAnalyse(trames[ID],"Acknowledgment number",2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 4:
									x = findAnalyse(trames[ID],"Header length",2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 5:
									x = findAnalyse(trames[ID],"Flags",2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 6:
									x = findAnalyse(trames[ID],"Window",2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 7:
									x = findAnalyse(trames[ID],"Checksum", 2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 8:
									x = findAnalyse(trames[ID],"Urgent Pointer", 2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
								case 9:
									x = findAnalyse(trames[ID],"ptions",2);
									if (x>=0)
										selectOctets ( trames[ID], trames[ID].analyse[x].debut, trames[ID].analyse[x].fin);
									break;
							}
						}



					}
				}
			}
		}

		private int findAnalyse ( Trame t , string s, int index)
		{

			// Starting the search at 4 for IP or 22 for TCP avoids matching same-named fields of
			// earlier layers, such as Ethernet's Source and Destination.
			int minimum = 0;
			if (index == 1) //IP
				minimum = 4;
			else if (index == 2) //TCP
				minimum = 22;


            for (int i = minimum; i < t.analyse.Count(); i++)
			{
				if (t.analyse[i].Nom.Contains(s))
				{
					return i;
				}

			}

			return -1;
		}

		// Parsing du fichier .f_bouton
		private void ParserBouton(List<Trame> ListeTrame)
		{
			StreamReader f_bouton = new StreamReader(System.IO.Path.GetFullPath(".f_bouton.txt"));
			string line;
			int colonne = 0;
			// Starts at -1 because each frame begins with a "*" line that increments it before
			// use.
			int nbTrame = -1;
			Trame trame = ListeTrame[0];
			int debut = 0;
			int fin = 0;


			while ( (line = f_bouton.ReadLine()) != null)
			{
				// Ligne vide entre 2 analyse
				if (line != "!")
				{


					// Fin de l'analyse
					if (line == "*")
					{
						colonne = 0;
						nbTrame ++;
						trame = ListeTrame[nbTrame];
						// The first analysis entry is the length line and has no byte range, so it
						// is marked -1.
						trame.analyse[colonne].setDebut(-1);
						trame.analyse[colonne].setFin(-1);
						colonne++;

					}

					else
					{
						// Si 2 analyses à la même ligne (comme vXX = Dt ...)
						string[] pointdebut = line.Split(' ');
						// Entries deeper than level 2 reuse the byte range of the last level-2
						// field, since the file gives them no line of their own.
						while (trame.analyse[colonne] != null && trame.analyse[colonne].Level > 2)
						{
							// On met alors les deux valeurs dans la même analyse (vXX = Dt) également
							trame.analyse[colonne].setDebut(debut);
							trame.analyse[colonne].setFin(fin);
							colonne ++;
						}

						if (trame.analyse[colonne] != null && pointdebut[0] != "*" )
						{

							debut = int.Parse(pointdebut[0]);
							fin = int.Parse(pointdebut[1]);
							trame.analyse[colonne].setDebut(debut);
							trame.analyse[colonne].setFin(fin);
							colonne ++;
						}
					}
				}
			}
		}

		protected void OnOpenREADMEActionActivated (object sender, EventArgs e)
		{
			(new WindowReadme()).Show();
		}
	}
}
