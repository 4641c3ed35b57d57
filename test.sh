#!/usr/bin/env bash
# Builds every part and runs the tests under Mono (with Xvfb for the forms); ends with 'N passed, N failed'.
set -o pipefail
cd "$(dirname "$0")"
[ -f stubs/Makefile ] && { make -s -C stubs || exit 1; }
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
export MONO_IOMAP=all HOME="${HOME:-/root}"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/Tests.dll -noshadow -parallel none "$@" 2>&1 | tee "$log"
rc=$?
summary=$(grep -E "Total: [0-9]+" "$log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ "$((failed + errors))" -eq 0 ]
