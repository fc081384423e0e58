#!/usr/bin/env bash
# Builds the program and runs its tests under Mono, on a virtual X display, with the serial
# stand-in preloaded so that Mono can open the fake sensors' pseudo-terminals.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build RenroZa.sln -nologo -v q
mkdir -p stubs/serial/bin
gcc -shared -fPIC -o stubs/serial/bin/libfakeserial.so stubs/serial/fakeserial.c -ldl
LD_PRELOAD="$PWD/stubs/serial/bin/libfakeserial.so" \
    xvfb-run -a -s "-screen 0 1600x1000x24" dotnet test RenroZa.sln --no-build -nologo -v q
