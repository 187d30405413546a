#!/usr/bin/env bash
# Builds the module and the tests, then runs every test under Mono on a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v quiet
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow
