#!/usr/bin/env bash
# Runs the command it is given beside the modem stand-in (Modem.exe, built with the solution):
# socat joins the stand-in to a pseudo-terminal linked at $MODEM_PORT (default /dev/ttyUSB0), and
# the command runs with ptyioctl.so preloaded so that Mono's SerialPort can open that port.
# The stand-in's own settings (MODEM_IMEI, MODEM_SIGNAL, MODEM_SEQUENCE) pass through the
# environment; see Modem.cs.
set -e
here=$(cd "$(dirname "$0")" && pwd)
export MODEM_PORT=${MODEM_PORT:-/dev/ttyUSB0}
gcc -shared -fPIC -o "$here/ptyioctl.so" "$here/ptyioctl.c" -ldl
socat pty,link="$MODEM_PORT",raw,echo=0 EXEC:"mono $here/bin/Debug/Modem.exe" &
socat_pid=$!
trap 'kill $socat_pid' EXIT
for i in $(seq 50); do [ -e "$MODEM_PORT" ] && break; sleep 0.1; done
LD_PRELOAD="$here/ptyioctl.so" "$@"
