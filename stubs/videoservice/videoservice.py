#!/usr/bin/env python3
"""Stand-in for the video hosting API (Wistia) that the Welbefen site (003_TaldaNex) calls:
courses/uploadvideos posts a lesson or promo video, dashboard/teaching and courses/uploadvideos
delete one. Not the real service: a small local HTTP server that keeps the uploaded files in a
folder and answers with the media fields the site reads into ZennoRio.classes.MediaInfo.

  POST /                          multipart form (api_password, project_id, contact_id, name, file):
                                  stores the file, answers the new media as JSON
  GET  /v1/medias.json            all stored media
  GET  /v1/medias/{hashed_id}.json one media
  DELETE /v1/medias/{hashed_id}.json deletes it and answers the deleted media (404 if unknown)
  GET  /medias/{hashed_id}/file   the stored file itself

The duration is read from an MP4/QuickTime file's movie header (0 for other files); no thumbnail
image is made, the thumbnail url is the file's own address. Credentials are not checked.

Start: python3 stubs/videoservice/videoservice.py [--port 8090] [--dir DATA_FOLDER]
"""
import argparse
import email.parser
import email.policy
import hashlib
import json
import os
import struct
import threading
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

LOCK = threading.Lock()


def mp4_duration(path):
    """Seconds from the mvhd box of an MP4/QuickTime file, or 0.0."""
    try:
        with open(path, 'rb') as f:
            data = f.read()
    except OSError:
        return 0.0
    at = data.find(b'mvhd')
    if at < 4 or at + 28 > len(data):
        return 0.0
    version = data[at + 4]
    if version == 1 and at + 40 <= len(data):
        timescale, duration = struct.unpack('>IQ', data[at + 24:at + 36])
    else:
        timescale, duration = struct.unpack('>II', data[at + 16:at + 24])
    return round(duration / timescale, 2) if timescale else 0.0


class Store:
    def __init__(self, folder):
        self.folder = folder
        os.makedirs(folder, exist_ok=True)
        self.index = os.path.join(folder, 'medias.json')

    def load(self):
        if not os.path.exists(self.index):
            return {'next_id': 1, 'medias': {}}
        with open(self.index, encoding='utf-8') as f:
            return json.load(f)

    def save(self, state):
        tmp = self.index + '.tmp'
        with open(tmp, 'w', encoding='utf-8') as f:
            json.dump(state, f)
        os.replace(tmp, self.index)

    def path(self, hashed_id):
        return os.path.join(self.folder, hashed_id + '.bin')


class Handler(BaseHTTPRequestHandler):
    store = None

    def log_message(self, fmt, *args):
        pass

    def body(self):
        length = int(self.headers.get('Content-Length') or 0)
        return self.rfile.read(length) if length > 0 else b''

    def send_json(self, code, value):
        data = json.dumps(value).encode('utf-8')
        self.send_response(code)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def media_url(self, hashed_id):
        host = self.headers.get('Host') or '127.0.0.1'
        return 'http://%s/medias/%s/file' % (host, hashed_id)

    def public(self, media):
        shown = dict(media)
        shown['thumbnail'] = {'url': self.media_url(media['hashed_id']), 'width': '0', 'height': '0'}
        return shown

    def hashed_from_path(self, prefix, suffix):
        p = self.path.split('?', 1)[0]
        if p.startswith(prefix) and p.endswith(suffix):
            return p[len(prefix):len(p) - len(suffix)]
        return None

    def do_POST(self):
        raw = self.body()
        ctype = self.headers.get('Content-Type', '')
        if not ctype.startswith('multipart/form-data'):
            return self.send_json(400, {'error': 'multipart/form-data expected'})
        msg = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(
            b'Content-Type: ' + ctype.encode('latin-1') + b'\r\n\r\n' + raw)
        fields, upload, filename = {}, None, ''
        for part in msg.iter_parts():
            name = part.get_param('name', header='content-disposition')
            if name == 'file':
                filename = part.get_filename() or ''
                upload = part.get_payload(decode=True) or b''
            elif name:
                fields[name] = (part.get_payload(decode=True) or b'').decode('utf-8', 'replace')
        if not upload:
            return self.send_json(400, {'error': 'no file'})
        with LOCK:
            state = self.store.load()
            media_id = state['next_id']
            state['next_id'] = media_id + 1
            now = datetime.now(timezone.utc).strftime('%Y-%m-%dT%H:%M:%S')
            hashed_id = hashlib.sha1(('%d-%s-%d' % (media_id, now, len(upload))).encode()).hexdigest()[:10]
            with open(self.store.path(hashed_id), 'wb') as f:
                f.write(upload)
            media = {'id': str(media_id), 'name': fields.get('name') or filename, 'type': 'Video',
                     'created': now, 'updated': now,
                     'duration': str(mp4_duration(self.store.path(hashed_id))),
                     'hashed_id': hashed_id, 'description': '', 'progress': '1.0', 'status': 'ready',
                     'project_id': fields.get('project_id', ''), 'size': len(upload)}
            state['medias'][hashed_id] = media
            self.store.save(state)
        self.send_json(200, self.public(media))

    def do_GET(self):
        p = self.path.split('?', 1)[0]
        with LOCK:
            state = self.store.load()
        if p == '/v1/medias.json':
            return self.send_json(200, [self.public(m) for m in state['medias'].values()])
        hashed_id = self.hashed_from_path('/v1/medias/', '.json')
        if hashed_id is not None:
            media = state['medias'].get(hashed_id)
            return self.send_json(200, self.public(media)) if media else self.send_json(404, {'error': 'not found'})
        hashed_id = self.hashed_from_path('/medias/', '/file')
        if hashed_id is not None and hashed_id in state['medias'] and os.path.exists(self.store.path(hashed_id)):
            with open(self.store.path(hashed_id), 'rb') as f:
                data = f.read()
            self.send_response(200)
            self.send_header('Content-Type', 'application/octet-stream')
            self.send_header('Content-Length', str(len(data)))
            self.end_headers()
            self.wfile.write(data)
            return
        self.send_json(404, {'error': 'not found'})

    def do_DELETE(self):
        self.body()
        hashed_id = self.hashed_from_path('/v1/medias/', '.json')
        with LOCK:
            state = self.store.load()
            media = state['medias'].pop(hashed_id, None) if hashed_id else None
            if media:
                if os.path.exists(self.store.path(hashed_id)):
                    os.remove(self.store.path(hashed_id))
                self.store.save(state)
        if media:
            self.send_json(200, self.public(media))
        else:
            self.send_json(404, {'error': 'not found'})


def main():
    parser = argparse.ArgumentParser(description=__doc__.split('\n')[0])
    parser.add_argument('--port', type=int, default=8090)
    parser.add_argument('--dir', default=os.path.join(os.getcwd(), 'videoservice-data'))
    args = parser.parse_args()
    Handler.store = Store(args.dir)
    ThreadingHTTPServer(('127.0.0.1', args.port), Handler).serve_forever()


if __name__ == '__main__':
    main()
