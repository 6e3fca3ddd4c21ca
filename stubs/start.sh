#!/usr/bin/env bash
# Starts ZalnoRo the way a user does here: builds it if needed, starts FileServer (the stand-in
# for the OSS bucket and the update server) on 127.0.0.1:$FILESERVER_PORT serving
# src/bin/Debug/files, points the built ZalnoRo.exe.config at it, plugs in the sample phone box
# unless usb/ holds one, starts Xvfb when there is no display, and runs the program with Mono in
# its output folder. Standard input is passed through: each line is a command of the box's far
# end (ring <number>, pickup, noanswer, hangup, trace <text>).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
out="$root/src/bin/Debug"
port=${FILESERVER_PORT:-8867}
[ -f "$out/ZalnoRo.exe" ] && [ -f "$root/stubs/FileServer/bin/Debug/net48/FileServer.exe" ] || dotnet build "$root/ZalnoRo.sln" -v q >&2
cd "$out"
mono "$root/stubs/FileServer/bin/Debug/net48/FileServer.exe" "$port" files >&2 &
pids=$!
sed -i -e "s#key=\"Endpoint\" value=\"[^\"]*\"#key=\"Endpoint\" value=\"http://127.0.0.1:$port\"#" \
       -e "s#key=\"UpdateServiceUrl\" value=\"[^\"]*\"#key=\"UpdateServiceUrl\" value=\"http://127.0.0.1:$port/client/version/newVersion.do?type=1\"#" ZalnoRo.exe.config
mkdir -p usb
ls usb | grep -q '^USB#VID_0416&PID_5020#' || cp "$root"/stubs/usb/* usb/
if [ -z "$DISPLAY" ]; then
  export DISPLAY=:${XVFB_DISPLAY:-99}
  Xvfb "$DISPLAY" -screen 0 1024x768x24 >/dev/null 2>&1 &
  pids="$pids $!"
  sleep 1
fi
trap 'kill $pids 2>/dev/null' EXIT
export MONO_IOMAP=all
mono ZalnoRo.exe
