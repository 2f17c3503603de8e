#!/usr/bin/env python3
# Stand-in for the MAS-345 meter and its serial cable: opens a pseudo-terminal, links its slave at
# the path given first, and answers each line the program sends with the next frame given after it
# (13 characters, the closing \r is added), starting again after the last.
# Usage: python3 stubs/meter.py /tmp/mas345 "DC -1.234   V" "OH  1.500kOhm"
import os, pty, sys, tty

Master, Slave = pty.openpty()
tty.setraw(Slave)
Link, Frames = sys.argv[1], sys.argv[2:]
if os.path.lexists(Link):
    os.remove(Link)
os.symlink(os.ttyname(Slave), Link)
Count = 0
while True:
    for _ in range(os.read(Master, 64).count(b"\n")):
        os.write(Master, (Frames[Count % len(Frames)] + "\r").encode("ascii"))
        Count += 1
