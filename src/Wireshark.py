# -*- coding: utf-8 -*-
"""Wireshark Bis : analyse du fichier trace donné en paramètre (python3 Wireshark.py <fichier>).

Écrit dans le répertoire courant les trois fichiers lus par l'interface graphique :
- out.txt : deux lignes d'entête puis l'analyse de chaque trame (une tabulation par niveau), séparées par *
- .trames_gui.txt : les octets de chaque trame, 16 par ligne, !!!! avant une trame erronée, * après
- .f_bouton.txt : pour chaque trame *, puis "debut fin" pour chaque ligne d'analyse de niveau 1 ou 2
"""
import sys

import analyse
import parser


def ecrire(chemin, trames):
    analyses = [analyse.analyser(octets, erreur) for octets, erreur in trames]
    with open(".trames_gui.txt", "w", encoding="utf-8") as f:
        for octets, erreur in trames:
            if erreur:
                f.write("!!!!\n")
            for i in range(0, len(octets), 16):
                f.write("%04x %s\n" % (i, " ".join("%02x" % b for b in octets[i:i + 16])))
            f.write("*\n")
    with open("out.txt", "w", encoding="utf-8") as f:
        f.write("Wireshark Bis : %s\n%d trame(s)\n" % (chemin, len(trames)))
        f.write("*\n".join("".join("\t" * (niveau - 1) + texte + "\n" for niveau, texte, _, _ in lignes)
                           for lignes in analyses))
    with open(".f_bouton.txt", "w", encoding="utf-8") as f:
        for lignes in analyses:
            f.write("*\n")
            # La première ligne (la longueur) n'a pas d'octets ; le niveau 3 prend ceux de son parent
            f.writelines("%d %d\n" % (debut, fin) for niveau, _, debut, fin in lignes[1:] if niveau <= 2)


if __name__ == "__main__":
    ecrire(sys.argv[1], parser.lire_trames(sys.argv[1]))
