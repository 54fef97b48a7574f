#!/bin/bash
# Starts GsmReader against the modem stand-in: socat gives ModemStandIn a pseudo-terminal, and the
# program runs with modemlines.so preloaded so that Mono can set the terminal's DTR and RTS.
# Usage: stubs/run.sh [REPLYFILE]   (default: stubs/cinterion.txt); type the printed path into Port.
set -e
cd "$(dirname "$0")/.."
REPLIES=$(realpath "${1:-stubs/cinterion.txt}")
[ -f stubs/modemlines.so ] || gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
[ -f src/bin/Debug/net48/GsmReader.exe ] || dotnet build src/GsmReader.csproj
[ -f stubs/ModemStandIn/bin/Debug/net48/ModemStandIn.exe ] || dotnet build stubs/ModemStandIn/ModemStandIn.csproj
PORT=/tmp/gsmreader-modem
socat pty,raw,echo=0,link=$PORT EXEC:"mono stubs/ModemStandIn/bin/Debug/net48/ModemStandIn.exe $REPLIES" &
SOCAT=$!
trap 'kill $SOCAT 2>/dev/null' EXIT
echo "Port: $PORT"
LD_PRELOAD=$PWD/stubs/modemlines.so mono src/bin/Debug/net48/GsmReader.exe
