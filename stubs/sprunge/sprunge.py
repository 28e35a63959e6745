#!/usr/bin/env python3
"""Stand-in for the sprunge.us pastebin, which is not reachable here.

Listens on 127.0.0.1 at the port given (0: any free one; the port is printed) and is used as the
HTTP proxy for sprunge.us (http_proxy=http://127.0.0.1:PORT): a POST of the form field "sprunge"
stores the text under a new id and answers http://<Host>/<id> and a newline; a GET of /<id>
answers the stored text."""
import itertools, sys, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

pastes, ids = {}, itertools.count(1)


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode()
        paste_id = str(next(ids))
        pastes[paste_id] = urllib.parse.parse_qs(body, keep_blank_values=True).get('sprunge', [''])[0]
        self.answer(200, 'http://%s/%s\n' % (self.headers['Host'], paste_id))

    def do_GET(self):
        paste_id = urllib.parse.urlsplit(self.path).path.strip('/')
        self.answer(200, pastes[paste_id]) if paste_id in pastes else self.answer(404, 'Not found\n')

    def answer(self, status, text):
        data = text.encode()
        self.send_response(status)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
print(server.server_address[1], flush=True)
server.serve_forever()
