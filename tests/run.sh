#!/usr/bin/env bash
# Builds the program and runs its tests under Mono, on a virtual X display.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build RenroZa.sln -nologo -v q
xvfb-run -a -s "-screen 0 1600x1000x24" dotnet test RenroZa.sln --no-build -nologo -v q
