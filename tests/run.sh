#!/usr/bin/env bash
# Builds every project of MireRo.slnx and runs the xunit tests under Mono (in Xvfb for the forms).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build MireRo.slnx -nologo -v q
export MONO_IOMAP=all LANG=pt_BR.UTF-8   # the server's locale, as README's start command sets it
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp -d)
rc=0
# each assembly runs in its own AppDomain: the server's tests, the web client's tests
run() {
    xvfb-run -a mono "$runner" tests/MireRo.Tests/bin/Debug/net48/MireRo.Tests.dll tests/MireRo.Web.Tests/bin/Debug/net48/MireRo.Web.Tests.dll \
        -xml "$out/results.xml" "$@" || rc=$?
}
run "$@"
# Mono's libgdiplus may abort the runner natively while the server paints from its worker threads; then the run goes once more
if [ ! -f "$out/results.xml" ]; then
    echo "the test runner aborted without results; running once more"
    rc=0
    run "$@"
fi
sum() { grep -o '<assembly [^>]*' "$out/results.xml" | grep -o " $1=\"[0-9]*\"" | tr -dc '0-9\n' | awk '{s+=$1} END{print s+0}'; }
total=$(sum total)
failed=$(sum failed)
echo "xunit: $((total - failed)) passed, $failed failed"
exit $rc
