#!/bin/bash
# Builds the solution and runs every test; the tests start the virtual serial lines themselves.
set -eo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/VirtualSerialLine/ptyioctl.so stubs/VirtualSerialLine/ptyioctl.c -ldl
export LD_PRELOAD="$PWD/stubs/VirtualSerialLine/ptyioctl.so" MONO_IOMAP=all
log="$(mktemp)"
trap 'rm -f "$log"' EXIT
status=0
dotnet test SerialDevices.slnx "$@" 2>&1 | tee "$log" || status=$?
# One closing line for all test assemblies.
awk '/^(Passed|Failed)!/ { gsub(",", ""); for (i = 1; i <= NF; i++) { if ($i == "Failed:") f += $(i+1); if ($i == "Passed:") p += $(i+1) } }
     END { print "total: " p+0 " passed, " f+0 " failed" }' "$log"
exit $status
