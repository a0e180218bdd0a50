#!/bin/bash
# Starts a virtual serial line (a socat pseudo-terminal pair) with the device stand-in for MODEL
# on one end, in the background; the program under test opens DIR/device.
# Usage: stubs/VirtualSerialLine/start.sh MODEL DIR      Stop: kill $(cat DIR/pids)
set -e
root="$(cd "$(dirname "$0")/../.." && pwd)"
model="$1"; dir="$2"
mkdir -p "$dir"
gcc -shared -fPIC -O2 -o "$root/stubs/VirtualSerialLine/ptyioctl.so" "$root/stubs/VirtualSerialLine/ptyioctl.c" -ldl
dotnet build -v q "$root/stubs/StationStandIn/StationStandIn.csproj" > /dev/null
socat pty,raw,echo=0,link="$dir/device" pty,raw,echo=0,link="$dir/standin" > "$dir/socat.log" 2>&1 &
echo $! > "$dir/pids"
while [ ! -e "$dir/standin" ]; do sleep 0.1; done
LD_PRELOAD="$root/stubs/VirtualSerialLine/ptyioctl.so" mono "$root/stubs/StationStandIn/bin/Debug/net48/StationStandIn.exe" "$model" "$dir/standin" ${3:+"$3"} > "$dir/standin.log" 2>&1 &
echo $! >> "$dir/pids"
sleep 1
cat "$dir/standin.log"
echo "line ready: $dir/device"
