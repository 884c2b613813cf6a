/*
 * Builds the readme window and fills its text view with a formatted help text. The constructor
 * first calls Build, which creates textview4, and then adds a series of headings and paragraphs to
 * that view's buffer. Each block gets its own anonymous tag: headings are bold and large, body
 * text is smaller, and the presentation is italic. Each block is placed by asking for an iterator
 * at a fixed line number and inserting with InsertWithTags, so where the text lands depends on how
 * many newlines the earlier blocks left in the buffer.
 */
using System;
using Gtk;
using Pango;

namespace Wireshark_bis
{
	public partial class WindowReadme : Gtk.Window
	{
		public WindowReadme () : 
				base (Gtk.WindowType.Toplevel)
		{
			// Build must run first, because textview4 is null until Build creates it.
			this.Build();

			Gtk.TextTag TitreBalise;

			// A null name makes an anonymous tag, so several tags can be added to the same table
			// without name clashes.
			TitreBalise = new TextTag(null);
			// A tag has to be in the buffer's tag table before InsertWithTags uses it. Setting
			// properties after adding it still changes how the text is shown.
			this.textview4.Buffer.TagTable.Add(TitreBalise);
			TitreBalise.Weight = Weight.Bold;
			// Size is given in Pango units, 1024 per point, so 30000 is about 29.3 points.
			TitreBalise.Size =30000;//30px

			Gtk.TextIter iterText;
			iterText = this.textview4.Buffer.GetIterAtLine(0);
			// InsertWithTags moves iterText past the new text. Every later block fetches a new
			// iterator anyway, so that moved position is never reused.
			this.textview4.Buffer.InsertWithTags(ref iterText,"Wireshark Bis\n", TitreBalise);

			Gtk.TextTag texPresentation;
			texPresentation = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(texPresentation);
			iterText = this.textview4.Buffer.GetIterAtLine(4);
			texPresentation.Size =12000;
			texPresentation.Style = Pango.Style.Italic;
			this.textview4.Buffer.InsertWithTags(ref iterText,"Wireshark Bis est un analyseur de protocoles réseaux offline comme son père Wireshark developpé en Python et en C#.\n" +
				"Cet analyseur peut reconnait re presque tous les protocoles existants (joke).\n\n", texPresentation);

			Gtk.TextTag TitreInstall;

			TitreInstall = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(TitreInstall);
			TitreInstall.Weight = Weight.Bold;
			TitreInstall.Size =20000;//20px

			iterText = this.textview4.Buffer.GetIterAtLine(7);
			this.textview4.Buffer.InsertWithTags(ref iterText,"Installation \n", TitreInstall);

			Gtk.TextTag texInstall;
			texInstall = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(texInstall);
			texInstall.Size =12000;//12px

			iterText = this.textview4.Buffer.GetIterAtLine(10);
			this.textview4.Buffer.InsertWithTags(ref iterText,"Lire le fichier HOWTO fourni ci-joint.\n\n", texInstall);

			Gtk.TextTag TitreUse;

			TitreUse = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(TitreUse);
			TitreUse.Weight = Weight.Bold;
			TitreUse.Size =20000;//20px

			// Seven newlines exist, so index 12 clamps to the empty last line and the heading is
			// appended.
			iterText = this.textview4.Buffer.GetIterAtLine(12);
			this.textview4.Buffer.InsertWithTags(ref iterText,"Utilisation\n", TitreUse);

			Gtk.TextTag texUse;

			texUse = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(texUse);
			texUse.Size =12000;//12px

			iterText = this.textview4.Buffer.GetIterAtLine(14);

			this.textview4.Buffer.InsertWithTags(ref iterText,"Une premiere fenêtre devrait s'ouvrir demandant d'importer un ficher texte contenant des trames.\n"+
				"Après avoir importé le fichier, Wireshark_bis devrait s'ouvrir. Son utilisation est très similaire à Wireshark: cliquez sur une trame dans le tableau du haut pour afficher l'analyse de la trame " +
				" sous forme d'arborescence dans la partie du milieu. Bien sûr, les octects de la trame selectionnée sont affichées la partie inférieure de la fenêtre. "+
				"Si vous double-cliquez sur une ligne de l'arborescence, les octects correspondant devrait se distinguer dans le tableau " +
				" du bas.\n\n" +
				"Bref, cette application porte bien son nom. Pour toute informations complémentaires, merci de contact le support technique.\n", texUse);

			Gtk.TextTag TitreExplication;

			TitreExplication = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(TitreExplication);
			TitreExplication.Weight = Weight.Bold;
			TitreExplication.Size =20000;//20px

			iterText = this.textview4.Buffer.GetIterAtLine(12);
			this.textview4.Buffer.InsertWithTags(ref iterText,"\nExplications\n", TitreExplication);


			Gtk.TextTag texExplic;

			texExplic = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(texExplic);
			texExplic.Size =12000;//12px

			iterText = this.textview4.Buffer.GetIterAtLine(14);
			this.textview4.Buffer.InsertWithTags(ref iterText,"Notre project est divisé en trois parties distinctes.\n\n"+
				"Dans un premier temps, nous avons un parser, codé en Python, situé dans le fichier parser. Celui-ci permet de lire les données du fichier trace (format texte) contenant les octects bruts, fourni par l'utilisateur. En depit des lignes de textes entre les traces ou entre les lignes de la même trace, des offsets invalides ou encore des valeurs textuelles données en fin de ligne (y compris les chiffres hexadecimaux), notre analyseur recupere les octets bruts. \n"+
				"Nous avons fait l'hypothèse que les offsets sont rangés dans l'ordre croissant. Si ce n'est pas le cas, alors notre analyseur informe l'utilisateur qu'une trame est erronée.\n\n" +
				"Dans un second temps, nous analysons les differentes trames grâce aux fonctions codées dans analyse. Si la trame est erronée ou si il manque des octects, la trame n'est pas analysée.\nAu niveau de la couche liaison, notre analyseur reconnait les protocoles IPv4, IPv6, ARP, RARP, Appletalk et X.25 niveau 3 mais il ne peut cependant analyser que les paquets IPv4.\n\n" +
				"Au niveau de la couche IP, notre analyseur reconnait les protocoles TCP, UDP, ICMP, IGMP, EGP, IGP, XTP, RSVP mais ne peut qu'analyser que les segments TCP. Il analyse aussi certaines options de IP comme le Record Route(7).\n\n"+
				"Au niveau de la couche transport, Wireshark_bis analyse presque toutes les options du protocol TCP, c'est-à-dire MSS, Window scale, SACK permitted ou encore Timestamp. \n\n"+
				"Pour les couches IP et transport, des fonctions de vérification de checksum ont été implémentées pour vérifier la fiabilité des trames (fiabilité non pas à 100% mais c'est mieux que rien).\n\n" +
				"Enfin, concernant la couche 7, notre analyseur affiche les entêtes des trames si celle-ci sont font parties du protocole HTTP. Si la requête est en ASCII, alors elle sera affiché à l'écran.\n\n"+
				"Finalement, nous arrivons dans la dernière partie du projet : l'interface graphique. En fonction de votre système d'exploitation, vous n'aurez pas le même affichage. Comme vous avez pu le constater, nous avons essayer de recopier le plus fidèlement possible Wireshark. Nous espérons que Wireshark ne nous attaquera pas en justice pour plagiat...\n", texExplic);

			Gtk.TextTag TitreContact;

			TitreContact = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(TitreContact);
			TitreContact.Weight = Weight.Bold;
			TitreContact.Size =20000;//20px

			// The explanation text adds 17 newlines, 31 in total, so index 54 clamps to the end.
			iterText = this.textview4.Buffer.GetIterAtLine(54);
			this.textview4.Buffer.InsertWithTags(ref iterText,"\nContact Support\n", TitreContact);


			Gtk.TextTag texConract;

			texConract = new TextTag(null);
			this.textview4.Buffer.TagTable.Add(texConract);
			texConract.Size =12000;//12px

			iterText = this.textview4.Buffer.GetIterAtLine(56);
			this.textview4.Buffer.InsertWithTags(ref iterText,"\nJeanne MARTIN : jeanne.martin@university.example\n" +
				"Paul DURAND : paul.durand@university.example" ,texConract);
		}
	}
}
