#!/usr/bin/env python3
"""STAND-IN for the game's telemetry web service, which can't be had here.

Listens on 127.0.0.1 at the port given as its argument:
  POST /api/telemetry               keeps the posted run in memory, prints it as one line of JSON
  GET  /api/telemetry/GetHighScore  the highest score posted so far, as a plain integer (0 before any)
Anything else answers 404.
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qsl

runs = []


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body=b''):
        self.send_response(status)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        if self.path != '/api/telemetry':
            return self.answer(404)
        length = int(self.headers.get('Content-Length', 0))
        run = dict(parse_qsl(self.rfile.read(length).decode()))
        runs.append(run)
        print(json.dumps(run), flush=True)
        self.answer(200)

    def do_GET(self):
        if self.path != '/api/telemetry/GetHighScore':
            return self.answer(404)
        best = max((int(run.get('score', 0)) for run in runs), default=0)
        self.answer(200, str(best).encode())

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
