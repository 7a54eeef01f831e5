# テスト用SMTPサーバ（aiosmtpd）: STARTTLS の後でなければ認証もメールも受け付けず、
# 受け付けたユーザIDと受信したメールを標準出力に出力します
# 使い方: python3 -u SmtpTestServer.py ポート 一時フォルダ
import os
import ssl
import subprocess
import sys
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Debugging
from aiosmtpd.smtp import AuthResult

port, folder = int(sys.argv[1]), sys.argv[2]
cert, key = os.path.join(folder, "cert.pem"), os.path.join(folder, "key.pem")
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "1",
                "-subj", "/CN=SmtpTestServer", "-keyout", key, "-out", cert], check=True, capture_output=True)
context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain(cert, key)
# Mono の SmtpClient の TLS は OpenSSL の既定のセキュリティレベルでは接続できないため、レベルを下げる
context.set_ciphers("DEFAULT:@SECLEVEL=0")


def authenticator(server, session, envelope, mechanism, auth_data):
    print("AUTH " + auth_data.login.decode())
    return AuthResult(success=True)


Controller(Debugging(), hostname="127.0.0.1", port=port, tls_context=context,
           require_starttls=True, authenticator=authenticator).start()
threading.Event().wait()
