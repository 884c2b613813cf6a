# -*- coding: utf-8 -*-
"""Règles du parser et de l'analyse (IPv4, TCP, HTTP)."""
import analyse
import parser

ETHERNET = "66778899aabb0011223344550800"
# SYN : MSS, SACK permitted, Timestamps, NOP, Window scale
SYN = ETHERNET + ("4500003c1c464000400626e9c0a8010a5db8d822c0000050000003e800000000a002faf0af070000"
                  "020405b40402080a0001e2400000000001030307")
GET = ETHERNET + ("450000691c464000400626bcc0a8010a5db8d822c0000050000003e900001389501801f6ad970000"
                  + b"GET /index.html HTTP/1.1\r\nHost: example.com\r\nUser-Agent: test\r\n\r\n".hex())
# En-tête IPv4 avec l'option Record Route (une adresse enregistrée) puis NOP
RECORD_ROUTE = ETHERNET + ("480000341c464000400613dbc0a8010a5db8d822070b080a000001000000000104d2162e00000001"
                           "00000002501000649ce00000")


def analyser(hexa):
    return analyse.analyser(list(bytes.fromhex(hexa)))


def ligne(lignes, debut):
    return next(l for l in lignes if l[1].startswith(debut))


def test_parser_skips_text_lines_and_trailing_values(tmp_path):
    trace = tmp_path / "trace.txt"
    trace.write_text("Frame 1: 20 bytes on wire\n"
                     "0000  00 01 02 03 04 05 06 07 08 09 0a 0b 0c 0d 0e 0f  ab cd ........\n"
                     "une ligne de texte au milieu de la trame\n"
                     "zz10  ff ff ff\n"
                     "0010  10 11 12 13  ....\n\n"
                     "Frame 2\n0000 aa bb\n")
    assert parser.lire_trames(str(trace)) == [(list(range(20)), None), ([0xaa, 0xbb], None)]


def test_parser_marks_erroneous_frames():
    # Offsets non croissants, puis une ligne qui a moins d'octets que l'écart avec l'offset suivant
    decroissant, manquant = parser.lire_lignes("0000 00 01\n0002 02\n0001 03\n0000 00 01 02\n0010 03\n")
    assert "does not increase" in parser.assembler(decroissant)[1]
    assert parser.assembler(manquant)[1] == "missing bytes at offset 0x0"
    lignes = analyse.analyser([0, 1, 2], "missing bytes at offset 0x0")
    assert lignes == [(1, "3 octets", -1, -1), (1, "Erroneous frame (missing bytes at offset 0x0): not analysed", 0, 3)]


def test_frame_shorter_than_its_headers_is_erroneous():
    lignes = analyser(SYN[:-8])
    assert len(lignes) == 2 and lignes[1][1].startswith("Erroneous frame (missing bytes)")


def test_ipv4_layout_read_by_the_window():
    lignes = analyser(SYN)
    assert lignes[1][1:] == ("Ethernet II", 0, 14)
    assert lignes[5][1:] == ("Internet Protocol Version 4", 14, 34)
    assert lignes[17][1] == "Protocol : TCP (6)"
    assert lignes[19][1:] == ("Source : 192.168.1.10", 26, 30)
    assert lignes[20][1:] == ("Destination : 93.184.216.34", 30, 34)


def test_ipv4_header_checksum():
    assert ligne(analyser(SYN), "Header checksum")[1] == "Header checksum : 0x26e9 (correct)"
    faux = SYN[:48] + "26ea" + SYN[52:]
    assert ligne(analyser(faux), "Header checksum")[1] == "Header checksum : 0x26ea (incorrect, should be 0x26e9)"


def test_ipv4_record_route_option():
    lignes = analyser(RECORD_ROUTE)
    i = lignes.index(ligne(lignes, "Options"))
    assert lignes[i:i + 4] == [(2, "Options : 12 bytes", 34, 46),
                              (3, "Record Route (7), length 11, pointer 8", 34, 45),
                              (4, "Recorded Route : 10.0.0.1", 37, 41),
                              (3, "No-Operation (NOP)", 45, 46)]
    assert lignes[i + 4][1:] == ("Transmission Control Protocol", 46, 66)


def test_tcp_fields_and_checksum():
    lignes = analyser(SYN)
    assert lignes[21][1:] == ("Transmission Control Protocol", 34, 74)
    assert ligne(lignes, "Flags : 0x002")[1:] == ("Flags : 0x002 (SYN)", 46, 48)
    assert ligne(lignes, "SYN")[1] == "SYN : Set"
    assert ligne(lignes, "Checksum")[1] == "Checksum : 0xaf07 (correct)"
    faux = SYN[:-2] + "08"
    assert ligne(analyser(faux), "Checksum")[1] == "Checksum : 0xaf07 (incorrect, should be 0xaf06)"


def test_tcp_options():
    assert [l[1] for l in analyser(SYN)[-6:]] == ["Options : 20 bytes", "Maximum segment size : 1460 bytes",
                                                   "SACK permitted", "Timestamps : TSval 123456, TSecr 0",
                                                   "No-Operation (NOP)", "Window scale : 7 (multiply by 128)"]
    options = list(bytes.fromhex("050a000000640000012c" "1e0400ff" "00000000"))
    assert analyse.options_tcp(options, 0, len(options)) == [(3, "SACK : 100-300", 0, 10),
                                                            (3, "Option kind 30, length 4", 10, 14),
                                                            (3, "End of Option List (EOL)", 14, 18)]


def test_http_header_lines_without_padding():
    # Le bourrage Ethernet après la fin du paquet IP ne fait pas partie des données TCP
    lignes = analyser(GET + "000000000000")
    assert ligne(lignes, "Checksum")[1] == "Checksum : 0xad97 (correct)"
    i = lignes.index((1, "Hypertext Transfer Protocol", 54, 119))
    assert lignes[i + 1:] == [(2, "GET /index.html HTTP/1.1", 54, 80), (2, "Host: example.com", 80, 99),
                              (2, "User-Agent: test", 99, 117)]
    binaire = analyse.http(b"HTTP/1.1 200 OK\r\nX: \xff\r\n\r\n", 54)
    assert binaire[1] == (2, "Header not ASCII: not shown", 54, 79)
