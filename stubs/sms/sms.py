# Stand-in for the SMS gateway that POS_Config.SMS_Gateway names (an HTTP GET URL template with
# #ToMobile# and #Msg#): it answers every GET with "OK" and appends the request line to
# $SMS_DIR/requests. It listens on 127.0.0.1 on a free port, written to $SMS_DIR/port.
import http.server, os

folder = os.environ["SMS_DIR"]


class Gateway(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(os.path.join(folder, "requests"), "a") as f:
            f.write(self.requestline + "\n")
        self.send_response(200)
        self.send_header("Content-Length", "2")
        self.end_headers()
        self.wfile.write(b"OK")

    def log_message(self, *args):
        pass


server = http.server.HTTPServer(("127.0.0.1", 0), Gateway)
with open(os.path.join(folder, "port"), "w") as f:
    f.write(str(server.server_port))
server.serve_forever()
