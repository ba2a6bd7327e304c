#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono; the last line is "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
dotnet build ProjectManagement.sln -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -xml tests/bin/results.xml
status=$?
total=$(grep -o 'total="[0-9]*"' tests/bin/results.xml | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' tests/bin/results.xml | head -1 | grep -o '[0-9]*')
errors=$(grep -o 'errors="[0-9]*"' tests/bin/results.xml | head -1 | grep -o '[0-9]*')
skipped=$(grep -o 'skipped="[0-9]*"' tests/bin/results.xml | head -1 | grep -o '[0-9]*')
failed=$(( ${failed:-0} + ${errors:-0} ))
[ -n "${total:-}" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$(( total - failed - ${skipped:-0} )) passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ]
