#!/usr/bin/env bash
# Builds every project of MireRo.slnx and runs the xunit tests under Mono (in Xvfb for the forms).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build MireRo.slnx -nologo -v q
export MONO_IOMAP=all LANG=pt_BR.UTF-8   # the server's locale, as README's start command sets it
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp -d)
rc=0
xvfb-run -a mono "$runner" tests/MireRo.Tests/bin/Debug/net48/MireRo.Tests.dll -xml "$out/results.xml" "$@" || rc=$?
total=$(grep -o 'total="[0-9]*"' "$out/results.xml" | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$out/results.xml" | head -1 | tr -dc 0-9)
echo "xunit: $((total - failed)) passed, $failed failed"
exit $rc
