#!/usr/bin/env bash
# Starts ZalnoRo the way a user does here: builds it if needed, starts FileServer (the stand-in
# for the OSS bucket and the update server), plugs in the sample phone box unless usb/ holds one,
# starts Xvfb when there is no display, and runs the program with Mono in its output folder.
# Standard input is passed through: each line is a command of the box's far end
# (ring <number>, pickup, noanswer, hangup, trace <text>).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
out="$root/src/bin/Debug"
[ -f "$out/ZalnoRo.exe" ] || dotnet build "$root/ZalnoRo.sln" -v q >&2
cd "$out"
mkdir -p usb
ls usb | grep -q '^USB#VID_0416&PID_5020#' || cp "$root"/stubs/usb/* usb/
if [ -z "$DISPLAY" ]; then
  export DISPLAY=:${XVFB_DISPLAY:-99}
  Xvfb "$DISPLAY" -screen 0 1024x768x24 >/dev/null 2>&1 &
  trap 'kill $! 2>/dev/null' EXIT
  sleep 1
fi
export MONO_IOMAP=all
mono ZalnoRo.exe
