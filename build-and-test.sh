#!/usr/bin/env bash
# Builds every project into bin/ and runs the xunit tests under mono and Xvfb.
# Prints the runner's summary as "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
dotnet build VALVITIX.sln -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
work=$(mktemp -d)
mkdir -p "$work/appdata" "$work/temp"
set +e
MONO_IOMAP=all appdata="$work/appdata" temp="$work/temp" TMPDIR="$work/temp" \
  xvfb-run -a -s "-screen 0 1280x800x24" mono "$runner" bin/VALVITIX.Tests.dll -parallel none -noshadow -appdomains denied | tee "$work/out.txt"
rc=${PIPESTATUS[0]}
set -e
total=$(grep -oE 'Total: [0-9]+' "$work/out.txt" | tail -1 | grep -oE '[0-9]+' || echo 0)
failed=$(grep -oE 'Failed: [0-9]+' "$work/out.txt" | tail -1 | grep -oE '[0-9]+' || echo 0)
errors=$(grep -oE 'Errors: [0-9]+' "$work/out.txt" | tail -1 | grep -oE '[0-9]+' || echo 0)
skipped=$(grep -oE 'Skipped: [0-9]+' "$work/out.txt" | tail -1 | grep -oE '[0-9]+' || echo 0)
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
