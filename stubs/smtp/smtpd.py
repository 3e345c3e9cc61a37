# Stand-in for the SMTP server named in POS_Config (Smtp_Server, port): Debian's aiosmtpd
# (python3-aiosmtpd) with STARTTLS, accepting any login, keeping each message with its
# attachments in a Maildir. Usage: smtpd.py HOST PORT MAILDIR CERTFILE KEYFILE
import asyncio, os, ssl, sys
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import SMTP, AuthResult

# Let go of descriptors inherited from the command that started it (such as the test lock).
os.closerange(3, 1024)
host, port, maildir, cert, key = sys.argv[1:6]
ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
# Mono's SmtpClient offers only TLS 1.0 with SHA-1 signatures.
ctx.minimum_version = ssl.TLSVersion.TLSv1
ctx.set_ciphers("DEFAULT:@SECLEVEL=0")
ctx.load_cert_chain(cert, key)
handler = Mailbox(maildir)
loop = asyncio.new_event_loop()
loop.run_until_complete(loop.create_server(
    lambda: SMTP(handler, tls_context=ctx, require_starttls=True, authenticator=lambda *a: AuthResult(success=True)),
    host, int(port)))
loop.run_forever()
