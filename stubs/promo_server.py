#!/usr/bin/env python3
"""Stand-in for the promo campaign server, which can't be had here. On 127.0.0.1 at PORT it answers
get_campaign from campaigns.json and get_image?image_id=N with N.png (404 when there is none), both
from DATA_FOLDER (stubs/promo when not given); the root answers 200 for the connection check.
Usage: python3 stubs/promo_server.py PORT [DATA_FOLDER]"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

DATA = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "promo")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path == "/get_campaign":
            with open(os.path.join(DATA, "campaigns.json")) as f:
                campaigns = json.load(f)
            self.answer(200, json.dumps({"has_campaign": bool(campaigns), "campaigns": campaigns}).encode())
        elif url.path == "/get_image":
            image_id = parse_qs(url.query).get("image_id", [""])[0]
            path = os.path.join(DATA, image_id + ".png")
            if image_id.isdigit() and os.path.isfile(path):
                with open(path, "rb") as f:
                    self.answer(200, f.read())
            else:
                self.answer(404, b"no such image")
        elif url.path == "/":
            self.answer(200, b"ok")
        else:
            self.answer(404, b"not found")

    def answer(self, status, body):
        self.send_response(status)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
