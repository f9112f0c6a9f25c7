#!/usr/bin/env bash
# Builds the serial shim and the program, then runs the tests under Mono and Xvfb.
set -o pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/serial/ptyshim.so stubs/serial/ptyshim.c -ldl || exit 1
export MONO_IOMAP=all LD_PRELOAD="$PWD/stubs/serial/ptyshim.so"
out=$(mktemp)
xvfb-run -a dotnet test tests/FenmeLia.Tests 2>&1 | tee "$out"
rc=$?
# The closing line in the plain form: "N passed, N failed".
line=$(grep -E '(Passed|Failed)!' "$out" | tail -n 1)
passed=$(sed -nE 's/.*Passed: +([0-9]+).*/\1/p' <<<"$line"); failed=$(sed -nE 's/.*Failed: +([0-9]+),.*/\1/p' <<<"$line")
echo "${passed:-0} passed, ${failed:-0} failed"
rm -f "$out"
exit $rc
