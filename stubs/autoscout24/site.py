"""Stand-in for the autoscout24.de web site: search-result pages /lst/{keyword}?page={n} (three
listings a page, those whose make contains the keyword) and detail pages /angebote/{id} that carry
the seller as JSON, built from data.json. Usage: python3 site.py PORT (binds 127.0.0.1 only)."""
import html, json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data.json'), encoding='utf-8'))
PAGE_SIZE = 3


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path.startswith('/lst/'):
            keyword = unquote(url.path[5:]).lower()
            page = int(parse_qs(url.query).get('page', ['1'])[0])
            found = [l for l in DATA['listings'] if keyword in l['make'].lower()]
            body = ''.join('<article><a href="/angebote/%d">%s</a></article>\n' % (l['id'], html.escape(l['make']))
                           for l in found[(page - 1) * PAGE_SIZE:page * PAGE_SIZE])
        elif url.path.startswith('/angebote/'):
            listing = next((l for l in DATA['listings'] if str(l['id']) == url.path[10:]), None)
            if listing is None:
                return self.send_error(404)
            seller = json.dumps({'data': DATA['sellers'][listing['seller']]}, ensure_ascii=False)
            body = '<h1>%s</h1>\n<script id="seller" type="application/json">%s</script>' % (html.escape(listing['make']), seller)
        else:
            return self.send_error(404)
        data = ('<html><body>\n%s</body></html>' % body).encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Site).serve_forever()
