#!/usr/bin/env python3
"""Stand-in for the pressure sensor devices (see the README). Makes N fake sensors, each a
pseudo-terminal linked as /dev/ttyUSB<n>, and answers the program's commands as a sensor does:
every reply is one line ending "\\r\\n", and CommandHydrAllPres streams binary pressure frames
until CommandHydr0. The command strings are read from the program's own src/Utils.cs. Sensor n
has the serial FS-<1000+n>, a pressure range 0 - 100n, a temperature range -20 - 80, a pressure
that swings by 2 around 10n and a temperature around 20+n. The links go when it ends.

Usage: fake_sensors.py [--count N] [--first K]   (links /dev/ttyUSB<K> .. /dev/ttyUSB<K+N-1>)
"""
import argparse, math, os, re, select, signal, struct, sys, threading, time, tty

HERE = os.path.dirname(os.path.abspath(__file__))
UTILS = os.path.join(HERE, "..", "..", "src", "Utils.cs")
FRAME_MS = 10


def read_commands():
    text = open(UTILS, encoding="utf-8").read()
    return dict(re.findall(r'public const string (\w+) = "([^"]*)";', text))


def escape(payload):
    """Inside a frame 0x23, 0x00 and 0x5c go as 0x5c followed by 1, 2 or 3."""
    out = bytearray()
    for b in payload:
        if b in (0x23, 0x00, 0x5C):
            out += bytes((0x5C, {0x23: 1, 0x00: 2, 0x5C: 3}[b]))
        else:
            out.append(b)
    return bytes(out)


class Sensor:
    def __init__(self, number, link, commands):
        self.number = number
        self.link = link
        self.commands = commands
        self.serial = "FS-%d" % (1000 + number)
        self.pmax = 100.0 * number
        self.start = time.monotonic()
        self.streaming = False
        self.lock = threading.Lock()
        self.master, slave = os.openpty()
        tty.setraw(slave)
        self.slave = slave  # kept open so the pty lives while the program closes and reopens it
        if os.path.lexists(link):
            raise SystemExit(link + " already exists")
        os.symlink(os.ttyname(slave), link)

    def pressure(self):
        return 10.0 * self.number + 2.0 * math.sin(2 * math.pi * (time.monotonic() - self.start) / 5.0)

    def temperature(self):
        return 20.0 + self.number + math.sin((time.monotonic() - self.start) / 7.0)

    def send(self, data):
        with self.lock:
            os.write(self.master, data)

    def reply(self, line):
        self.send((line + "\r\n").encode())

    def answer(self, command):
        c = self.commands
        if command == c["CommandHydr0"]:
            self.streaming = False
            self.reply("OK")
        elif command == c["CommandPassword"]:
            self.reply("OK")
        elif command == c["CommandReadSerial"]:
            self.reply("%s %s" % (c["ResponseSerial"], self.serial))
        elif command == c["CommandReadPresRange"]:
            self.reply("Range: 0 - %g" % self.pmax)
        elif command == c["CommandReadTempRange"]:
            self.reply("Range: -20 - 80")
        elif command == c["CommandReadPressure"]:
            self.reply("%.3f" % self.pressure())
        elif command == c["CommandReadTemp"]:
            self.reply("%.2f" % self.temperature())
        elif command == c["CommandHydrAllPres"]:
            if not self.streaming:
                self.streaming = True
                threading.Thread(target=self.stream, daemon=True).start()
        else:
            self.reply("ERR")

    def stream(self):
        """13-byte frames: 0x23 0x02, four free bytes, the pressure as int16 counts of range/10000
        and the device timer in ms as int32 (both little-endian), then 0x00."""
        timer = 0
        next_at = time.monotonic()
        while self.streaming:
            counts = int(round(self.pressure() / self.pmax * 10000))
            payload = bytes(4) + struct.pack("<hi", counts, timer)
            try:
                self.send(b"\x23\x02" + escape(payload) + b"\x00")
            except OSError:
                return
            timer += FRAME_MS
            next_at += FRAME_MS / 1000.0
            time.sleep(max(0, next_at - time.monotonic()))

    def serve(self):
        buffer = b""
        while True:
            ready, _, _ = select.select([self.master], [], [], 0.5)
            if not ready:
                continue
            try:
                buffer += os.read(self.master, 4096)
            except OSError:
                time.sleep(0.05)
                continue
            while b"\n" in buffer:
                line, buffer = buffer.split(b"\n", 1)
                command = line.strip(b"\r").decode(errors="replace").strip()
                if command:
                    self.answer(command)


def main():
    parser = argparse.ArgumentParser(description=__doc__, formatter_class=argparse.RawDescriptionHelpFormatter)
    parser.add_argument("--count", type=int, default=3)
    parser.add_argument("--first", type=int, default=1)
    args = parser.parse_args()
    commands = read_commands()
    sensors = []

    def cleanup(*_):
        for s in sensors:
            if os.path.islink(s.link):
                os.unlink(s.link)
        os._exit(0)

    signal.signal(signal.SIGTERM, cleanup)
    signal.signal(signal.SIGINT, cleanup)
    try:
        for i in range(args.count):
            n = args.first + i
            sensors.append(Sensor(i + 1, "/dev/ttyUSB%d" % n, commands))
    except BaseException:
        cleanup()
    for s in sensors:
        threading.Thread(target=s.serve, daemon=True).start()
        print("%s %s" % (s.link, s.serial), flush=True)
    while True:
        time.sleep(1)


if __name__ == "__main__":
    main()
