#!/usr/bin/env bash
# Stand-in for the drones' USB serial adapters. Starts one drone stand-in (Drone.cs) per argument
# on /dev/ttyUSB0, /dev/ttyUSB1, ... through socat ptys, runs the command after "--" in a mount
# namespace with /sys/class hidden, so that SerialPort.GetPortNames falls back to scanning /dev and
# lists those ports, and stops the drones when the command ends. Needs root and socat.
# Each drone logs the frames it gets to /tmp/droneN.log.
# usage: run.sh fighter "dongle PETRONE_1=-60 PETRONE_2=-72" -- COMMAND...
set -e
DIR=$(cd "$(dirname "$0")" && pwd)
dotnet build "$DIR" -nologo -v q -o "$DIR/bin/run" >/dev/null
n=0
pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT
while [ $# -gt 0 ] && [ "$1" != "--" ]; do
	socat PTY,link=/dev/ttyUSB$n,raw,echo=0 EXEC:"dotnet $DIR/bin/run/Drone.dll $1" 2>/tmp/drone$n.log &
	pids+=($!)
	while [ ! -e /dev/ttyUSB$n ]; do sleep 0.1; done
	n=$((n+1))
	shift
done
shift
unshare -m sh -c 'mount -t tmpfs none /sys/class && exec "$@"' sh "$@"
