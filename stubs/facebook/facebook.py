#!/usr/bin/env python3
"""Stand-in for the Facebook sign-in that the Welbefen site (003_TaldaNex) uses through
handlers/fblogin.ashx. Not Facebook: a plain local sign-in page that lets the site's Facebook
sign-in and sign-up code run.

  GET  /dialog/oauth?redirect_uri=URL&state=S  a form: name, e-mail, picture address and the
                                               Facebook ids of the person's friends
  POST /dialog/oauth                           keeps the person (its Facebook id is made from the
                                               e-mail) and sends the browser back to
                                               URL?code=CODE&state=S
  GET  /me?code=CODE                           the person of a code, once, as JSON: Id, Name,
                                               UserName, Email, PictureUrl and Friends (ids)

Start: python3 stubs/facebook/facebook.py [--port 8092]
"""
import argparse
import hashlib
import html
import json
import secrets
import threading
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

LOCK = threading.Lock()
PEOPLE = {}
CODES = {}

FORM = """<!DOCTYPE html><html><head><meta charset="utf-8"><title>Facebook (stand-in)</title></head><body>
<h1>Sign in with Facebook (local stand-in)</h1>
<form method="post" action="/dialog/oauth">
<input type="hidden" name="redirect_uri" value="{redirect_uri}"><input type="hidden" name="state" value="{state}">
<p>Name <input name="name"></p><p>E-mail <input name="email"></p>
<p>Picture address <input name="picture"></p><p>Friends' Facebook ids (comma-separated) <input name="friends"></p>
<p><button type="submit">Continue</button></p></form></body></html>"""


def facebook_id(email):
    return str(int(hashlib.sha1(email.lower().encode('utf-8')).hexdigest()[:12], 16))


class Handler(BaseHTTPRequestHandler):
    def log_message(self, fmt, *args):
        pass

    def send(self, code, body, ctype, headers=()):
        data = body.encode('utf-8')
        self.send_response(code)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(data)))
        for name, value in headers:
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        query = dict(urllib.parse.parse_qsl(url.query))
        if url.path == '/dialog/oauth' and query.get('redirect_uri'):
            return self.send(200, FORM.format(redirect_uri=html.escape(query['redirect_uri']),
                                              state=html.escape(query.get('state', ''))), 'text/html; charset=utf-8')
        if url.path == '/me':
            with LOCK:
                person_id = CODES.pop(query.get('code', ''), None)
                person = PEOPLE.get(person_id)
            if person:
                return self.send(200, json.dumps(person), 'application/json; charset=utf-8')
            return self.send(400, json.dumps({'error': 'invalid code'}), 'application/json; charset=utf-8')
        self.send(404, json.dumps({'error': 'not found'}), 'application/json; charset=utf-8')

    def do_POST(self):
        length = int(self.headers.get('Content-Length') or 0)
        form = dict(urllib.parse.parse_qsl(self.rfile.read(length).decode('utf-8')))
        email = form.get('email', '').strip()
        redirect_uri = form.get('redirect_uri', '')
        if self.path != '/dialog/oauth' or '@' not in email or not redirect_uri:
            return self.send(400, 'name, e-mail and redirect_uri are required', 'text/plain; charset=utf-8')
        person = {'Id': facebook_id(email), 'Name': form.get('name', '').strip() or email.split('@')[0],
                  'UserName': email.split('@')[0], 'Email': email, 'PictureUrl': form.get('picture', '').strip(),
                  'Friends': [f.strip() for f in form.get('friends', '').split(',') if f.strip()]}
        code = secrets.token_hex(16)
        with LOCK:
            PEOPLE[person['Id']] = person
            CODES[code] = person['Id']
        back = redirect_uri + ('&' if '?' in redirect_uri else '?') + urllib.parse.urlencode(
            {'code': code, 'state': form.get('state', '')})
        self.send(302, '', 'text/plain', [('Location', back)])


def main():
    parser = argparse.ArgumentParser(description=__doc__.split('\n')[0])
    parser.add_argument('--port', type=int, default=8092)
    args = parser.parse_args()
    ThreadingHTTPServer(('127.0.0.1', args.port), Handler).serve_forever()


if __name__ == '__main__':
    main()
