# -*- coding: utf-8 -*-
"""Analyse des trames : Ethernet II, IPv4 (avec ses options), TCP (avec ses options) et HTTP.

Chaque analyse est une liste de lignes (niveau, texte, debut, fin) : le niveau donne la profondeur dans
l'arborescence, debut et fin (exclue) les indices des octets décrits par la ligne.
"""

ETHERTYPES = {0x0800: "IPv4", 0x86DD: "IPv6", 0x0806: "ARP", 0x8035: "RARP",
              0x809B: "AppleTalk", 0x0805: "X.25 level 3"}
PROTOCOLES_IP = {1: "ICMP", 2: "IGMP", 6: "TCP", 8: "EGP", 9: "IGP", 17: "UDP", 36: "XTP", 46: "RSVP"}
DRAPEAUX_IP = (("Reserved bit", 4), ("Don't fragment", 2), ("More fragments", 1))
DRAPEAUX_TCP = (("URG", 0x20), ("ACK", 0x10), ("PSH", 0x08), ("RST", 0x04), ("SYN", 0x02), ("FIN", 0x01))
METHODES_HTTP = (b"GET ", b"POST ", b"HEAD ", b"PUT ", b"DELETE ", b"OPTIONS ", b"TRACE ", b"CONNECT ",
                 b"PATCH ", b"HTTP/")


class TrameErronee(Exception):
    """La trame a moins d'octets que ses entêtes n'en annoncent, ou une entête invalide."""


def verifier(condition, raison="missing bytes"):
    if not condition:
        raise TrameErronee(raison)


def entier(octets):
    return int.from_bytes(bytes(octets), "big")


def bits(drapeaux, valeur, debut, fin):
    """Une ligne de niveau 3 par drapeau de la table (nom, bit) : Set ou Not set dans valeur."""
    return [(3, "%s : %s" % (nom, "Set" if valeur & bit else "Not set"), debut, fin) for nom, bit in drapeaux]


def adresse_ip(octets):
    return ".".join(str(o) for o in octets)


def checksum(octets):
    """Complément à un de la somme en complément à un des mots de 16 bits."""
    if len(octets) % 2:
        octets = list(octets) + [0]
    somme = sum(entier(octets[i:i + 2]) for i in range(0, len(octets), 2))
    while somme >> 16:
        somme = (somme & 0xFFFF) + (somme >> 16)
    return ~somme & 0xFFFF


def ligne_checksum(nom, octets, debut):
    """Ligne du checksum stocké en octets[debut:debut + 2], vérifié en le recalculant sur octets."""
    valeur = entier(octets[debut:debut + 2])
    calcul = checksum(octets[:debut] + [0, 0] + octets[debut + 2:])
    if calcul == valeur:
        return "%s : 0x%04x (correct)" % (nom, valeur)
    return "%s : 0x%04x (incorrect, should be 0x%04x)" % (nom, valeur, calcul)


def analyser(octets, erreur=None):
    """Analyse d'une trame ; la première ligne donne sa longueur en octets."""
    lignes = [(1, "%d octets" % len(octets), -1, -1)]
    try:
        verifier(erreur is None, erreur)
        return lignes + ethernet(octets)
    except TrameErronee as e:
        return lignes + [(1, "Erroneous frame (%s): not analysed" % e, 0, len(octets))]


def ethernet(o):
    verifier(len(o) >= 14)
    t = entier(o[12:14])
    nom = ETHERTYPES.get(t, "Unknown")
    lignes = [(1, "Ethernet II", 0, 14),
              (2, "Destination : " + ":".join("%02x" % b for b in o[0:6]), 0, 6),
              (2, "Source : " + ":".join("%02x" % b for b in o[6:12]), 6, 12),
              (2, "Type : %s (0x%04x)" % (nom, t), 12, 14)]
    if t == 0x0800:
        return lignes + ipv4(o, 14)
    return lignes + [(1, "%s (0x%04x) not analysed" % (nom, t), 14, len(o))]


def ipv4(o, d):
    verifier(len(o) >= d + 20)
    longueur = (o[d] & 0x0F) * 4
    total = entier(o[d + 2:d + 4])
    verifier(longueur >= 20 and total >= longueur, "invalid IPv4 lengths")
    verifier(len(o) >= d + total)
    entete = o[d:d + longueur]
    protocole = o[d + 9]
    nom = PROTOCOLES_IP.get(protocole, "Unknown")
    drapeaux = o[d + 6] >> 5
    identification = entier(o[d + 4:d + 6])
    lignes = [(1, "Internet Protocol Version 4", d, d + longueur),
              (2, "Version : %d" % (o[d] >> 4), d, d + 1),
              (2, "Header Length : %d bytes (%d)" % (longueur, longueur // 4), d, d + 1),
              (2, "Differentiated Services Field : 0x%02x" % o[d + 1], d + 1, d + 2),
              (2, "Total Length : %d" % total, d + 2, d + 4),
              (2, "Identification : 0x%04x (%d)" % (identification, identification), d + 4, d + 6),
              (2, "Flags : 0x%x" % drapeaux, d + 6, d + 7)]
    lignes += bits(DRAPEAUX_IP, drapeaux, d + 6, d + 7)
    lignes += [(2, "Fragment offset : %d" % (entier(o[d + 6:d + 8]) & 0x1FFF), d + 6, d + 8),
               (2, "Time to live : %d" % o[d + 8], d + 8, d + 9),
               (2, "Protocol : %s (%d)" % (nom, protocole), d + 9, d + 10),
               (2, ligne_checksum("Header checksum", entete, 10), d + 10, d + 12),
               (2, "Source : " + adresse_ip(o[d + 12:d + 16]), d + 12, d + 16),
               (2, "Destination : " + adresse_ip(o[d + 16:d + 20]), d + 16, d + 20)]
    if longueur > 20:
        lignes.append((2, "Options : %d bytes" % (longueur - 20), d + 20, d + longueur))
        lignes += options_ip(o, d + 20, d + longueur)
    if protocole == 6:
        return lignes + tcp(o, d + longueur, d + total, o[d + 12:d + 20])
    return lignes + [(1, "%s (%d) not analysed" % (nom, protocole), d + longueur, d + total)]


def options(o, i, fin, decoder):
    """Lignes des options de o[i:fin] : End of Option List (0), No-Operation (1), sinon type et longueur."""
    lignes = []
    while i < fin:
        if o[i] == 0:
            return lignes + [(3, "End of Option List (EOL)", i, fin)]
        if o[i] == 1:
            lignes.append((3, "No-Operation (NOP)", i, i + 1))
            i += 1
            continue
        verifier(i + 1 < fin and 2 <= o[i + 1] <= fin - i, "invalid option length")
        lignes += decoder(o, i, o[i + 1])
        i += o[i + 1]
    return lignes


def options_ip(o, i, fin):
    def decoder(o, i, n):
        if o[i] != 7:
            return [(3, "Option type %d, length %d" % (o[i], n), i, i + n)]
        # Record Route : les adresses enregistrées précèdent le pointeur
        pointeur = o[i + 2] if n > 2 else 0
        lignes = [(3, "Record Route (7), length %d, pointer %d" % (n, pointeur), i, i + n)]
        fin_enregistre = i + min(pointeur - 1, n)
        return lignes + [(4, "Recorded Route : " + adresse_ip(o[j:j + 4]), j, j + 4)
                         for j in range(i + 3, fin_enregistre - 3, 4)]
    return options(o, i, fin, decoder)


def options_tcp(o, i, fin):
    def decoder(o, i, n):
        v = o[i + 2:i + n]
        if o[i] == 2 and n == 4:
            texte = "Maximum segment size : %d bytes" % entier(v)
        elif o[i] == 3 and n == 3:
            texte = "Window scale : %d (multiply by %d)" % (v[0], 1 << v[0])
        elif o[i] == 4 and n == 2:
            texte = "SACK permitted"
        elif o[i] == 5 and n % 8 == 2:
            texte = "SACK : " + ", ".join("%d-%d" % (entier(v[j:j + 4]), entier(v[j + 4:j + 8]))
                                          for j in range(0, n - 2, 8))
        elif o[i] == 8 and n == 10:
            texte = "Timestamps : TSval %d, TSecr %d" % (entier(v[0:4]), entier(v[4:8]))
        else:
            texte = "Option kind %d, length %d" % (o[i], n)
        return [(3, texte, i, i + n)]
    return options(o, i, fin, decoder)


def tcp(o, d, fin, adresses):
    verifier(fin - d >= 20)
    longueur = (o[d + 12] >> 4) * 4
    verifier(20 <= longueur <= fin - d, "invalid TCP header length")
    drapeaux = entier(o[d + 12:d + 14]) & 0x0FFF
    noms = ", ".join(nom for nom, bit in DRAPEAUX_TCP if drapeaux & bit)
    # Pseudo-entête : adresses source et destination, zéro, protocole 6 et longueur du segment
    pseudo = list(adresses) + [0, 6] + list((fin - d).to_bytes(2, "big"))
    ports = (entier(o[d:d + 2]), entier(o[d + 2:d + 4]))
    lignes = [(1, "Transmission Control Protocol", d, d + longueur),
              (2, "Source Port : %d" % ports[0], d, d + 2),
              (2, "Destination Port : %d" % ports[1], d + 2, d + 4),
              (2, "Sequence number : %d" % entier(o[d + 4:d + 8]), d + 4, d + 8),
              (2, "Acknowledgment number : %d" % entier(o[d + 8:d + 12]), d + 8, d + 12),
              (2, "Header length : %d bytes (%d)" % (longueur, longueur // 4), d + 12, d + 13),
              (2, "Flags : 0x%03x (%s)" % (drapeaux, noms), d + 12, d + 14)]
    lignes += bits(DRAPEAUX_TCP, drapeaux, d + 13, d + 14)
    lignes += [(2, "Window : %d" % entier(o[d + 14:d + 16]), d + 14, d + 16),
               (2, ligne_checksum("Checksum", pseudo + o[d:fin], len(pseudo) + 16), d + 16, d + 18),
               (2, "Urgent Pointer : %d" % entier(o[d + 18:d + 20]), d + 18, d + 20)]
    if longueur > 20:
        lignes.append((2, "Options : %d bytes" % (longueur - 20), d + 20, d + longueur))
        lignes += options_tcp(o, d + 20, d + longueur)
    # Les données finissent avec le paquet IP : le bourrage Ethernet n'en fait pas partie
    charge = bytes(o[d + longueur:fin])
    if charge and (80 in ports or charge.startswith(METHODES_HTTP)):
        lignes += http(charge, d + longueur)
    return lignes


def http(charge, d):
    """Entête HTTP : une ligne par ligne de l'entête, jusqu'à la ligne vide, si elle est en ASCII."""
    lignes = [(1, "Hypertext Transfer Protocol", d, d + len(charge))]
    fin = charge.find(b"\r\n\r\n")
    entete = charge if fin < 0 else charge[:fin + 2]
    if not all(32 <= b < 127 or b in b"\r\n\t" for b in entete):
        return lignes + [(2, "Header not ASCII: not shown", d, d + len(charge))]
    for ligne in entete.splitlines(True):
        texte = ligne.decode("ascii").rstrip("\r\n").replace("\t", " ")
        lignes.append((2, texte, d, d + len(ligne)))
        d += len(ligne)
    return lignes
