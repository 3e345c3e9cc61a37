#!/usr/bin/env python3
# Stand-in for the Tally accounting program's HTTP/XML interface (default port 9000): takes an
# "Import Data" envelope of vouchers by POST, keeps each request as NNN.xml in the folder
# $TALLY_DIR (default ./tally), and answers with Tally's <RESPONSE> counts. A voucher whose
# ledger amounts don't sum to zero is refused with a LINEERROR, as Tally does.
# Usage: python3 tally.py [port]
import os, sys, xml.etree.ElementTree as ET
from decimal import Decimal
from http.server import HTTPServer, BaseHTTPRequestHandler

DIR = os.environ.get("TALLY_DIR", "tally")


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        os.makedirs(DIR, exist_ok=True)
        n = len([f for f in os.listdir(DIR) if f.endswith(".xml")]) + 1
        with open(os.path.join(DIR, "%03d.xml" % n), "wb") as f:
            f.write(body)
        created, errors, lines = 0, 0, ""
        try:
            for v in ET.fromstring(body).iter("VOUCHER"):
                total = sum(Decimal(a.text or "0") for a in v.iter("AMOUNT"))
                if total == 0:
                    created += 1
                else:
                    errors += 1
                    lines += "<LINEERROR>Voucher totals do not match! Diff: %s</LINEERROR>" % total
        except ET.ParseError as e:
            errors, lines = 1, "<LINEERROR>%s</LINEERROR>" % e
        reply = ("<RESPONSE>%s<CREATED>%d</CREATED><ALTERED>0</ALTERED><DELETED>0</DELETED>"
                 "<LASTVCHID>%d</LASTVCHID><LASTMID>0</LASTMID><COMBINED>0</COMBINED><IGNORED>0</IGNORED>"
                 "<ERRORS>%d</ERRORS><CANCELLED>0</CANCELLED></RESPONSE>" % (lines, created, created, errors)).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 9000), Handler).serve_forever()
