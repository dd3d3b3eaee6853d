#!/usr/bin/env bash
# Builds both parts and the tests, then runs the tests under Mono in a virtual X display.
# Tests write only into a temporary HOME made here (the settings and the program's data folder).
# The stand-ins from stubs/ run beside them.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
tmp=$(mktemp -d)
# the activation server's stand-in as the HTTP proxy, and the browser's stand-in on the PATH
python3 stubs/aktivacni-server.py 8097 2>/dev/null &
server=$!
trap 'kill $server; rm -rf "$tmp"' EXIT
set +e
HOME="$tmp" XDG_CONFIG_HOME="$tmp/.config" XDG_DATA_HOME="$tmp/.local/share" \
  http_proxy=http://127.0.0.1:8097 PATH="$PWD/stubs/bin:$PATH" \
  timeout 600 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -nocolor | tee "$tmp/out"
rc=${PIPESTATUS[0]}
set -e
# Mono now and then hangs unloading the tests' app domain after the last test (its timer thread
# dies mid-sort, before the summary); the tests' own lines then decide
if [ "$rc" = 124 ] && grep -q '^  Finished: ' "$tmp/out" && ! grep -q 'FAIL\]\|ERROR\]' "$tmp/out"; then
  echo "all tests passed; the runner hung unloading them and was stopped"
  rc=0
fi
# the plain closing line: "N passed, N failed"
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$tmp/out" |
  while read -r total errors failed skipped; do
    echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
  done
exit "$rc"
