#!/usr/bin/env python3
# Stand-in for an SMTP server (outside service): Mono 6.8's SmtpClient ignores the deliveryMethod of
# <mailSettings> and always sends over the network, so Web.config names this server as the SMTP host
# (<network host="127.0.0.1" port="..."/>), and it writes each message it accepts, as sent, into a pickup
# folder (one .eml file per message), as SpecifiedPickupDirectory delivery would. An HTTP GET on the same
# port (a client that speaks first) answers 200 with the folder's message count, for start scripts that wait.
# usage: smtp_pickup.py PORT FOLDER
import asyncio, os, sys, time, uuid

PORT, FOLDER = int(sys.argv[1]), sys.argv[2]


async def session(reader, writer):
    def reply(line):
        writer.write((line + "\r\n").encode())

    try:
        first = await asyncio.wait_for(reader.readline(), 0.3)
    except asyncio.TimeoutError:
        first = None
    if first is not None and first.split(b" ")[0] in (b"GET", b"HEAD"):
        count = len([f for f in os.listdir(FOLDER) if f.endswith(".eml")]) if os.path.isdir(FOLDER) else 0
        writer.write(b"HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\n\r\nstand-in SMTP, %d message(s) in %s\r\n" % (count, FOLDER.encode()))
        await writer.drain()
        writer.close()
        return
    reply("220 localhost stand-in SMTP ready")
    sender, recipients = None, []
    while True:
        line = await reader.readline()
        if not line:
            break
        cmd = line.decode("utf-8", "replace").strip()
        verb = cmd[:4].upper()
        if verb in ("EHLO", "HELO"):
            reply("250 localhost")
        elif verb == "MAIL":
            sender, recipients = cmd[10:].strip(), []
            reply("250 OK")
        elif verb == "RCPT":
            recipients.append(cmd[8:].strip())
            reply("250 OK")
        elif verb == "DATA":
            reply("354 End data with <CR><LF>.<CR><LF>")
            await writer.drain()
            body = []
            while True:
                data = await reader.readline()
                if not data or data in (b".\r\n", b".\n"):
                    break
                body.append(data[1:] if data.startswith(b"..") else data)
            os.makedirs(FOLDER, exist_ok=True)
            name = os.path.join(FOLDER, "%d-%s.eml" % (time.time() * 1000, uuid.uuid4().hex[:8]))
            with open(name, "wb") as f:
                f.write(("X-Sender: %s\r\nX-Receiver: %s\r\n" % (sender, ", ".join(recipients))).encode())
                f.write(b"".join(body))
            reply("250 OK queued as " + os.path.basename(name))
        elif verb == "QUIT":
            reply("221 Bye")
            await writer.drain()
            break
        elif verb in ("RSET", "NOOP"):
            sender, recipients = (None, []) if verb == "RSET" else (sender, recipients)
            reply("250 OK")
        else:
            reply("502 Command not implemented")
        await writer.drain()
    writer.close()


async def main():
    server = await asyncio.start_server(session, "127.0.0.1", PORT)
    async with server:
        await server.serve_forever()

asyncio.run(main())
