#!/usr/bin/env bash
# Starts the debug build for trying every feature with the stand-ins running: the speed-test and
# update server on this machine (the code's host names point here through a hosts entry), its
# certificate trusted for Mono, and the radio environment of stubs/radio-environment.txt.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/WiFiScanner.csproj -c Debug -nologo -v q
grep -q "speedtest.example" /etc/hosts || echo "127.0.0.1 speedtest.example updates.example" >> /etc/hosts
python3 stubs/speedtest_server.py --quiet --version "${WFS_VERSION:-1.0.0.0}" &
server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do [ -f /tmp/wfs-speedtest-cert/cert.pem ] && break; sleep 0.2; done
cert-sync --quiet --user /tmp/wfs-speedtest-cert/cert.pem
export MONO_IOMAP=all WFS_RADIO_FILE="${WFS_RADIO_FILE:-$PWD/stubs/radio-environment.txt}"
mono --debug src/bin/Debug/WiFiScanner.exe
