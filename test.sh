#!/usr/bin/env bash
# Builds the viewer and its tests, then runs the tests in the 32-bit Mono under Xvfb.
# Extra arguments go to the xunit console runner (e.g. -method "Viewer.Tests.X.Y").
set -euo pipefail
cd "$(dirname "$0")"
if [ -z "${DISPLAY:-}" ]; then
  ./mono32.sh install
  exec xvfb-run -a -s "-screen 0 1024x768x24" "$0" "$@"
fi
dotnet build tests/Viewer.Tests.csproj -nologo -v q
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48)
cp "$runner"/xunit.* tests/bin/Debug/net48/
out=$(mktemp)
set +e
./mono32.sh tests/bin/Debug/net48/xunit.console.exe tests/bin/Debug/net48/Viewer.Tests.dll -parallel none -noshadow "$@" | tee "$out"
status=${PIPESTATUS[0]}
set -e
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" |
  while read -r t e f k; do echo "$((t - e - f - k)) passed, $((e + f)) failed, $k skipped"; done
rm -f "$out"
exit "$status"
