#!/usr/bin/env python3
"""Stand-in for the activation server, whose host is not here.

It listens on 127.0.0.1 as the HTTP proxy that Mono's WebClient sends through (http_proxy) and
refuses every activation: it reads the registration number ("serial:hardware ID") from the request
and answers "code text" with the code that fits: 30 when the number is malformed, otherwise 10,
as it knows no sold serial number. No licence is ever issued.
Usage: python3 stubs/aktivacni-server.py [port]   (default 8097)
"""
import re
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit


class Aktivace(BaseHTTPRequestHandler):
    def do_GET(self):
        cislo = parse_qs(urlsplit(self.path).query).get('cislo', [''])[0]
        if re.fullmatch(r'[A-Z]{4}(-[A-Z]{4}){3}:[0-9A-F]{16}', cislo):
            odpoved = '10 neznámé sériové číslo'
        else:
            odpoved = '30 chybné registrační číslo'
        data = odpoved.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8097), Aktivace).serve_forever()
