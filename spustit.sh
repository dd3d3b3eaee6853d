#!/usr/bin/env bash
# Builds and starts the program with its stand-ins (stubs/): the activation server as the HTTP
# proxy and xdg-open in place of the browser.
set -eu
cd "$(dirname "$0")"
dotnet build 001_SYDARIXMountBlue/SYDARIXMountBlue.csproj -nologo -v q -clp:ErrorsOnly
python3 stubs/aktivacni-server.py 8097 &
server=$!
trap 'kill $server' EXIT
PATH="$PWD/stubs/bin:$PATH" http_proxy=http://127.0.0.1:8097 mono 001_SYDARIXMountBlue/bin/Debug/net48/SYDARIXMountBlue.exe
