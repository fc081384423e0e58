#!/usr/bin/env bash
# Starts three fake sensors (fake_sensors.py, linked as /dev/ttyUSB1..3, so run it as root) and
# then the program against them with bTest off, with libfakeserial.so preloaded so that Mono can
# open their pseudo-terminals. The sensors stop when the program ends.
# Usage: stubs/serial/run_with_fake_sensors.sh [SensorVariables: 0 pressure (default), 1, 2]
set -euo pipefail
cd "$(dirname "$0")/../.."
dotnet build RenroZa.sln -nologo -v q
mkdir -p stubs/serial/bin
gcc -shared -fPIC -o stubs/serial/bin/libfakeserial.so stubs/serial/fakeserial.c -ldl
sed -i -e 's/"bTest" value="[a-z]*"/"bTest" value="false"/' \
    -e "s/\"SensorVariables\" value=\"[0-9]\"/\"SensorVariables\" value=\"${1:-0}\"/" \
    src/bin/Debug/net48/RenroZa.exe.config
python3 stubs/serial/fake_sensors.py --count 3 &
sensors=$!
trap 'kill -TERM $sensors' EXIT
sleep 1
MONO_IOMAP=all LD_PRELOAD="$PWD/stubs/serial/bin/libfakeserial.so" mono src/bin/Debug/net48/RenroZa.exe
