#!/usr/bin/env bash
# Starts the program against the device stand-in: builds the serial shim, the program and the
# stand-ins, links a socat pty pair, runs stubs/device on one end, points COM/ComPort1 of the
# program's ini file at the other, and runs the program through stubs/serial's launcher (under
# Xvfb when there is no display). socat and the device stand-in stop when the program exits.
set -eu
cd "$(dirname "$0")"
root=$PWD
gcc -shared -fPIC -o stubs/serial/ptyshim.so stubs/serial/ptyshim.c -ldl
for p in src/FenmeLia.csproj stubs/serial/Launcher.csproj stubs/device/Device.csproj; do
  dotnet build -nologo -v q "$p" >/dev/null || { dotnet build -nologo -v q "$p"; exit 1; }
done
export MONO_IOMAP=all
shim="$root/stubs/serial/ptyshim.so"

run=$(mktemp -d /tmp/fenmelia-run.XXXXXX)
socat pty,raw,echo=0,link="$run/program" pty,raw,echo=0,link="$run/device" & socat=$!
trap 'kill $socat ${dev:-} 2>/dev/null; rm -rf "$run"' EXIT
for i in $(seq 100); do [ -e "$run/program" ] && [ -e "$run/device" ] && break; sleep 0.05; done
LD_PRELOAD="$shim" mono stubs/device/bin/Debug/net48/Device.exe "$run/device" stubs/device/gauges.csv & dev=$!

# The program's working folder holds the ini file Util.cs names (".\\name"); only ComPort1 changes.
cd src/bin/Debug/net48
ini=$(sed -n 's/.*new IniFile("\.\\\\\([^"]*\)");.*/\1/p' "$root/src/Util.cs" | head -n 1)
touch "$ini"
LC_ALL=C awk -v v="$run/program" '
  /^\[/ { if (com && !done) { print "ComPort1=" v; done = 1 } com = ($0 ~ /^\[COM\][ \t\r]*$/) }
  com && /^ComPort1[ \t]*=/ { if (!done) print "ComPort1=" v; done = 1; next }
  { print }
  END { if (!done) { if (!com) print "[COM]"; print "ComPort1=" v } }' "$ini" > "$run/ini" && cat "$run/ini" > "$ini"

launch=(env LD_PRELOAD="$shim" mono "$root/stubs/serial/bin/Debug/net48/Launcher.exe" "$PWD/FenmeLia.exe")
if [ -z "${DISPLAY:-}" ]; then
  xvfb-run -a -s "-screen 0 1600x1000x24" "${launch[@]}"
else
  "${launch[@]}"
fi
