#!/usr/bin/env python3
# Stand-in for the PayU web checkout (outside billing service) of the Welbefen site. The cart's
# "Pagar" link (handlers/learner.ashx?action=pay) sends the buyer here with referenceCode, amount,
# currency, buyerEmail and responseUrl; the stand-in answers as PayU's return does, by sending the
# buyer back to responseUrl with polResponseCode, lapResponseCode, lapPaymentMethodType,
# referenceCode, transactionId, processingDate and TX_VALUE. It takes no payment, so every answer is
# "not paid" (polResponseCode 5, declined); only a test's own call, a POST to /answer with
# polResponseCode=N, sets the code of the next single answer. GET /status answers 200 for start
# scripts that wait.
# usage: payment_service.py PORT
import sys, uuid
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlencode, urlsplit, parse_qs

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8091
DECLINED = "5"
next_answer = []


class Payment(BaseHTTPRequestHandler):
    def answer(self, status, text="", location=None):
        self.send_response(status)
        if location:
            self.send_header("Location", location)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(text.encode())))
        self.end_headers()
        self.wfile.write(text.encode())

    def do_GET(self):
        url = urlsplit(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/status":
            return self.answer(200, "payment stand-in: not paid unless a test sets the next answer\n")
        if "referenceCode" not in query or "responseUrl" not in query:
            return self.answer(400, "referenceCode and responseUrl are required\n")
        code = next_answer.pop(0) if next_answer else DECLINED
        result = {
            "polResponseCode": code,
            "lapResponseCode": "APPROVED" if code == "1" else "PAYMENT_NETWORK_REJECTED",
            "lapPaymentMethodType": "CREDIT_CARD",
            "referenceCode": query["referenceCode"],
            "transactionId": str(uuid.uuid4()),
            "processingDate": datetime.now().strftime("%Y-%m-%d %H:%M:%S"),
            "TX_VALUE": query.get("amount", "0"),
        }
        target = query["responseUrl"]
        self.answer(302, "", target + ("&" if "?" in target else "?") + urlencode(result))

    def do_POST(self):
        url = urlsplit(self.path)
        length = int(self.headers.get("Content-Length") or 0)
        form = {k: v[0] for k, v in parse_qs(self.rfile.read(length).decode() + "&" + (url.query or "")).items()}
        if url.path != "/answer" or "polResponseCode" not in form:
            return self.answer(400, "POST /answer with polResponseCode\n")
        next_answer.append(form["polResponseCode"])
        self.answer(200, "next answer: " + form["polResponseCode"] + "\n")

    def log_message(self, format, *args):
        sys.stderr.write("%s %s\n" % (datetime.now().isoformat(timespec="seconds"), format % args))


ThreadingHTTPServer(("127.0.0.1", PORT), Payment).serve_forever()
