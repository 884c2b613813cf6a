# -*- coding: utf-8 -*-
"""Parser : lit le fichier trace (format texte) fourni par l'utilisateur et en extrait les octets bruts.

Une ligne de données commence par un offset hexadécimal suivi des octets (deux chiffres hexadécimaux
séparés par des espaces) ; l'offset 0 commence une nouvelle trame. Les autres lignes sont ignorées.
"""
import re

OFFSET = re.compile(r"^[0-9A-Fa-f]{2,}$")
OCTET = re.compile(r"^[0-9A-Fa-f]{2}$")


def octets_en_tete(mots):
    """Les octets en début de ligne, jusqu'au premier mot qui n'en est pas un."""
    octets = []
    for mot in mots:
        if not OCTET.match(mot):
            break
        octets.append(int(mot, 16))
    return octets


def lire_lignes(texte):
    """Regroupe les lignes de données par trame : liste de trames, chacune liste de (offset, mots)."""
    trames = []
    for ligne in texte.splitlines():
        mots = ligne.split()
        # Ligne de texte ou offset invalide : ignorée
        if len(mots) < 2 or not OFFSET.match(mots[0]) or not OCTET.match(mots[1]):
            continue
        offset = int(mots[0], 16)
        if offset == 0:
            trames.append([])
        if trames:
            trames[-1].append((offset, mots[1:]))
    return trames


def assembler(lignes):
    """Octets d'une trame et, si elle est erronée, la raison ; sinon None."""
    octets = []
    erreur = None
    for i, (offset, mots) in enumerate(lignes):
        valeurs = octets_en_tete(mots)
        if i + 1 < len(lignes):
            # La ligne contient les octets de son offset jusqu'à l'offset suivant, le reste est ignoré
            attendu = lignes[i + 1][0] - offset
            if attendu <= 0 and erreur is None:
                erreur = "offset 0x%x does not increase after 0x%x" % (lignes[i + 1][0], offset)
            elif len(valeurs) < attendu and erreur is None:
                erreur = "missing bytes at offset 0x%x" % offset
            if attendu > 0:
                valeurs = valeurs[:attendu]
        octets += valeurs
    return octets, erreur


def lire_trames(chemin):
    """Liste des trames du fichier trace : (octets, erreur)."""
    with open(chemin, encoding="utf-8", errors="replace") as f:
        return [assembler(lignes) for lignes in lire_lignes(f.read())]
