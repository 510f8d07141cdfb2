#!/usr/bin/env bash
# Builds CaltaRix and its tests and runs the tests under Xvfb with Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/CaltaRix.Tests -nologo -v q
out=tests/CaltaRix.Tests/bin/Debug/net48
packages=$(dotnet nuget locals global-packages -l | sed "s/^global-packages: //")
cp "$packages"/xunit.runner.console/2.9.3/tools/net48/xunit.* "$out/"
xvfb-run -a -s "-screen 0 1400x900x24" mono "$out/xunit.console.exe" "$out/CaltaRix.Tests.dll" -parallel none -noappdomain
