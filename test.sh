#!/usr/bin/env bash
# Builds the whole program in Release, then runs the xunit tests under Mono inside Xvfb.
# Exits non-zero when the build or a test fails.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RalteVik.sln -c Release -nologo
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
results=tests/RalteVik.Tests/bin/Release/net48/TestResults.xml
rm -f "$results"
# The runner's own exit code is not the verdict: tests that stop, or close, an export leave its
# thread held for good, as the program does, and at exit Mono aborts that thread, whose last step
# reports to its closed window and throws. The results file, written before that, is the verdict.
MONO_IOMAP=all xvfb-run -a mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/RalteVik.Tests/bin/Release/net48/RalteVik.Tests.dll -noshadow -noappdomain -xml "$results" || true
grep -Eq '<assembly [^>]* total="[1-9][0-9]*" passed="[0-9]+" failed="0" skipped="0"[^>]* errors="0"' "$results"
