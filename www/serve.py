#!/usr/bin/env python3
# Serves the forms page (this folder: index.html, es.js, codemirror/) and runs the repository's
# cgi-bin/TeachingTools.sh as a CGI program: python3 www/serve.py [port] (default 8000, on
# 127.0.0.1). Python's CGI server alone runs every file under /cgi-bin/ as a script, but the pages
# the tools answer at /cgi-bin/TeachingTools.sh load codemirror/... and es.js relative to that
# address: here those come from this folder.
import functools, http.server, os, sys

www = os.path.dirname(os.path.abspath(__file__))


class Handler(http.server.CGIHTTPRequestHandler):
    def is_cgi(self):
        if self.path.startswith('/cgi-bin/') and not self.path.split('?')[0].endswith('.sh'):
            self.path = self.path[len('/cgi-bin'):]
        return super().is_cgi()

    def translate_path(self, path):
        if path.startswith('/cgi-bin/'):
            return os.path.join(www, '..', path.lstrip('/'))
        return super().translate_path(path)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8000
http.server.ThreadingHTTPServer(('127.0.0.1', port), functools.partial(Handler, directory=www)).serve_forever()
