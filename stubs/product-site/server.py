#!/usr/bin/env python3
"""Stand-in for the product site's download.php, which RalveRo asks for updates.

Not the real site. GET /download.php?version=<major>&check_update=1 answers, as text, the
version this server was started with; GET /download.php?version=<major> answers the bytes of
the setup file it was started with.

Usage: python3 server.py VERSION SETUP_FILE [PORT]    (port 80 when not given, on 127.0.0.1)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

VERSION, SETUP_FILE = sys.argv[1], sys.argv[2]
PORT = int(sys.argv[3]) if len(sys.argv) > 3 else 80


class DownloadHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path != "/download.php":
            self.send_error(404)
            return
        if parse_qs(url.query).get("check_update") == ["1"]:
            body = VERSION.encode()
            kind = "text/plain"
        else:
            with open(SETUP_FILE, "rb") as setup:
                body = setup.read()
            kind = "application/octet-stream"
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", PORT), DownloadHandler).serve_forever()
