#!/usr/bin/env bash
# Starts the program here: builds it and the stand-ins, starts the simulated logger on a memory
# file (a copy of the stopped example by default) and the upload server on UPLOAD_PORT (8085),
# points the program at that server and runs it under Mono on $DISPLAY, or on an Xvfb display :99
# when there is none.
set -e
cd "$(dirname "$0")"
. stubs/env.sh
dotnet build src/Zalvalor.csproj -nologo -v q
dotnet build stubs/UploadServer/UploadServer.csproj -nologo -v q

memory="$1"
if [ -z "$memory" ]; then
    memory="$(mktemp -d)/stopped.txt"
    cp stubs/logger/stopped.txt "$memory"
fi
port="${UPLOAD_PORT:-8085}"
app=src/bin/Debug/net48
sed -i "/name=\"upload_url\"/{n;s#<value>.*</value>#<value>http://0.0.0.0:$port/</value>#}" "$app/Zalvalor.exe.config"

trap 'kill $(jobs -p) 2>/dev/null' EXIT
if [ -z "$DISPLAY" ]; then
    Xvfb :99 -screen 0 1280x900x24 &
    export DISPLAY=:99
    sleep 1
fi
"$stubs/bin/logger" "$memory" &
mono stubs/UploadServer/bin/Debug/net48/UploadServer.exe "$port" &
sleep 1
LD_PRELOAD="$WIN32_STUB" mono "$app/Zalvalor.exe"
# Application.Restart (after a language change) starts the program anew: the stand-ins stay
# while it runs.
while pgrep -f "$app/Zalvalor.exe" > /dev/null; do sleep 1; done
