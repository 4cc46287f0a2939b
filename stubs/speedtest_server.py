#!/usr/bin/env python3
# Stand-in for the program's speed test and update web servers (speedtest.example, updates.example):
# serves /speedtest/servers.txt, /speedtest/512MB.zip (throttled), /speedtest/upload/index.php
# (takes the upload, throttled) over HTTP, and /windows/wifi-scanner/version.txt over HTTP and over
# HTTPS with a self-signed certificate it makes with openssl. Listens on this machine only.
"""Usage: python3 stubs/speedtest_server.py [--version 1.0.0.0] [--http-port 80] [--https-port 443] ...

The host names in the program's URLs reach it through a hosts entry:
    127.0.0.1 speedtest.example updates.example
"""
import argparse
import os
import socketserver
import ssl
import subprocess
import sys
import tempfile
import threading
import time
from http.server import BaseHTTPRequestHandler, HTTPServer

ZIP_SIZE = 512 * 1024 * 1024
CHUNK = 16 * 1024


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'
    options = None

    def handle(self):
        # A speed test ends by dropping the connection in the middle of a transfer.
        try:
            super().handle()
        except (ConnectionError, ssl.SSLError):
            self.close_connection = True

    def log_message(self, fmt, *args):
        if not self.options.quiet:
            sys.stderr.write('%s %s\n' % (self.address_string(), fmt % args))

    def send_text(self, text):
        body = text.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        path = self.path.split('?', 1)[0]
        if path == '/speedtest/servers.txt':
            self.send_text(''.join('%s,%s\n' % (name, self.options.server_ip)
                                   for name in self.options.server_name))
        elif path == '/speedtest/512MB.zip':
            self.send_response(200)
            self.send_header('Content-Type', 'application/zip')
            self.send_header('Content-Length', str(ZIP_SIZE))
            self.end_headers()
            self.throttled(ZIP_SIZE, self.options.download_rate, self.send_chunk)
        elif path == '/windows/wifi-scanner/version.txt':
            self.send_text('version=%s\nchanges=%s\n' % (self.options.version, self.options.changes))
        else:
            self.send_error(404)

    def do_POST(self):
        path = self.path.split('?', 1)[0]
        if path != '/speedtest/upload/index.php':
            self.send_error(404)
            return
        length = int(self.headers.get('Content-Length') or 0)
        received = self.throttled(length, self.options.upload_rate, self.read_chunk)
        self.send_text('size=%d\n' % received)

    def send_chunk(self, size):
        self.wfile.write(bytes(size))
        return size

    def read_chunk(self, size):
        return len(self.rfile.read(size))

    def throttled(self, total, rate, step):
        """Moves total bytes in chunks through step, never faster than rate bytes a second."""
        done = 0
        start = time.monotonic()
        while done < total:
            n = step(min(CHUNK, total - done))
            if n <= 0:
                raise ConnectionResetError('client closed the connection')
            done += n
            ahead = done / rate - (time.monotonic() - start)
            if ahead > 0:
                time.sleep(ahead)
        return done


class Server(socketserver.ThreadingMixIn, HTTPServer):
    daemon_threads = True
    allow_reuse_address = True


def make_certificate(folder):
    """Makes (once) a self-signed certificate for the two host names; returns (cert, key)."""
    os.makedirs(folder, exist_ok=True)
    cert = os.path.join(folder, 'cert.pem')
    key = os.path.join(folder, 'key.pem')
    if not (os.path.exists(cert) and os.path.exists(key)):
        subprocess.check_call(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes',
                               '-days', '3650', '-subj', '/CN=updates.example',
                               '-addext', 'subjectAltName=DNS:updates.example,DNS:speedtest.example',
                               '-addext', 'basicConstraints=critical,CA:TRUE',
                               '-keyout', key, '-out', cert],
                              stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    return cert, key


def main():
    p = argparse.ArgumentParser(description=__doc__, formatter_class=argparse.RawDescriptionHelpFormatter)
    p.add_argument('--bind', default='127.0.0.1', help='address to listen on (this machine only)')
    p.add_argument('--http-port', type=int, default=80)
    p.add_argument('--https-port', type=int, default=443, help='0 for no HTTPS')
    p.add_argument('--server-ip', default=None,
                   help='address servers.txt names (default: the listening address, with the port if not 80)')
    p.add_argument('--server-name', action='append', help='server name in servers.txt (repeatable)')
    p.add_argument('--download-rate', type=float, default=1000000, help='bytes a second (default 8 Mbps)')
    p.add_argument('--upload-rate', type=float, default=2000000, help='bytes a second (default 16 Mbps)')
    p.add_argument('--version', default='1.0.0.0', help='version version.txt reports')
    p.add_argument('--changes', default='Bug fixes')
    p.add_argument('--cert-dir', default=os.path.join(tempfile.gettempdir(), 'wfs-speedtest-cert'))
    p.add_argument('--quiet', action='store_true')
    o = p.parse_args()
    if o.bind not in ('127.0.0.1', 'localhost', '::1'):
        p.error('--bind must be a loopback address')
    if not o.server_name:
        o.server_name = ['Local Test Server']
    if o.server_ip is None:
        o.server_ip = o.bind if o.http_port == 80 else '%s:%d' % (o.bind, o.http_port)
    Handler.options = o

    servers = [Server((o.bind, o.http_port), Handler)]
    if o.https_port:
        cert, key = make_certificate(o.cert_dir)
        https = Server((o.bind, o.https_port), Handler)
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(cert, key)
        https.socket = context.wrap_socket(https.socket, server_side=True)
        servers.append(https)
        print('certificate: %s' % cert, flush=True)
    for s in servers:
        print('listening on %s:%d' % s.server_address[:2], flush=True)
    for s in servers[1:]:
        threading.Thread(target=s.serve_forever, daemon=True).start()
    try:
        servers[0].serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
