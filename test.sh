#!/usr/bin/env bash
# Builds the whole program in Release, then runs the xunit tests under Mono inside Xvfb.
# Exits non-zero when the build or a test fails.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RalteVik.sln -c Release -nologo
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
MONO_IOMAP=all xvfb-run -a mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/RalteVik.Tests/bin/Release/net48/RalteVik.Tests.dll -noshadow
