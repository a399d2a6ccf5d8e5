#!/usr/bin/env python3
"""Stand-in for the vehicle at the far end of the serial port (a device; see README).

It makes a pseudo-terminal and links its far end as PORT (default /dev/ttyUSB0), where mono's
SerialPort.GetPortNames() lists it. It writes the NMEA sentences of FILE line by line (CR LF, one
every --interval seconds, over and over), prints each command line it receives and writes it back
as the vehicle's echo, unless --silent. It builds ptyfix.so beside itself, which the panel needs in
LD_PRELOAD to open a pseudo-terminal under mono."""
import argparse, os, select, signal, subprocess, sys, termios, time, tty

here = os.path.dirname(os.path.abspath(__file__))
parser = argparse.ArgumentParser(description=__doc__)
parser.add_argument("file", nargs="?", default=os.path.join(here, "sample.txt"), help="NMEA sentences to send")
parser.add_argument("--port", default="/dev/ttyUSB0", help="link made to the pseudo-terminal")
parser.add_argument("--interval", type=float, default=0.5, help="seconds between sentences")
parser.add_argument("--silent", action="store_true", help="do not echo commands")
parser.add_argument("--build-shim", action="store_true", help="only build ptyfix.so")
args = parser.parse_args()

shim = os.path.join(here, "ptyfix.so")
# Built aside and renamed into place: a running panel may have the old one loaded.
subprocess.run(["gcc", "-shared", "-fPIC", "-o", shim + ".new", os.path.join(here, "ptyfix.c"), "-ldl"], check=True)
os.replace(shim + ".new", shim)
if args.build_shim:
    sys.exit(0)
with open(args.file) as f:
    sentences = [line.strip() for line in f if line.strip()]

master, slave = os.openpty()
tty.setraw(slave)
os.set_blocking(master, False)
if os.path.islink(args.port):
    os.remove(args.port)
os.symlink(os.ttyname(slave), args.port)
print("vehicle on %s (%s); start the panel with LD_PRELOAD=%s" % (args.port, os.ttyname(slave), shim), flush=True)

def send(line):
    try:
        os.write(master, (line + "\r\n").encode())
    except BlockingIOError:
        # Nobody reads the port: drop what waits there so that fresh lines get through later.
        termios.tcflush(slave, termios.TCIFLUSH)

signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
received, index, next_time = b"", 0, time.time()
try:
    while True:
        if select.select([master], [], [], max(0, next_time - time.time()))[0]:
            try:
                received += os.read(master, 1024)
            except (BlockingIOError, OSError):
                pass
            *lines, received = received.split(b"\n")
            for command in (line.strip().decode(errors="replace") for line in lines):
                if command:
                    print("received: " + command, flush=True)
                    if not args.silent:
                        send(command)
        if time.time() >= next_time:
            send(sentences[index])
            index = (index + 1) % len(sentences)
            next_time += args.interval
finally:
    os.remove(args.port)
