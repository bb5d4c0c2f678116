#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build DLCOST.sln -nologo -v q -clp:ErrorsOnly
set +e
# forms need a display: use a virtual one where there is none
xvfb=""; [ -z "${DISPLAY:-}" ] && xvfb="xvfb-run -a"
MONO_IOMAP=all $xvfb mono bin/tests/xunit.console.exe bin/tests/DLCOST.Tests.dll -noshadow | tee bin/tests/result.txt
rc=${PIPESTATUS[0]}
set -e
# the plain summary line: "N passed, N failed"
awk -F'[ ,]+' '/Total: [0-9]+, Errors:/ { for (i=1;i<=NF;i++) { if ($i=="Total:") t=$(i+1); if ($i=="Failed:") f=$(i+1); if ($i=="Errors:") e=$(i+1); if ($i=="Skipped:") s=$(i+1) } }
  END { print t-f-e-s " passed, " f+e " failed" }' bin/tests/result.txt
exit $rc
