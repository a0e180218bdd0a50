#!/bin/bash
# Builds the solution and runs every test; the tests start the virtual serial lines themselves.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/VirtualSerialLine/ptyioctl.so stubs/VirtualSerialLine/ptyioctl.c -ldl
export LD_PRELOAD="$PWD/stubs/VirtualSerialLine/ptyioctl.so" MONO_IOMAP=all
dotnet test SerialDevices.slnx "$@"
