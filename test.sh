#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono with Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/WiFiScanner.Tests.csproj -c Debug -nologo -v q
export MONO_IOMAP=all
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rm -f tests/bin/results.xml
set +e
xvfb-run -a -s "-screen 0 1400x900x24" mono "$runner" tests/bin/Debug/WiFiScanner.Tests.dll -parallel none -noshadow -xml tests/bin/results.xml
rc=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as E
a = E.parse("tests/bin/results.xml").getroot().find("assembly")
print("%s passed, %s failed, %s skipped" % (a.get("passed"), a.get("failed"), a.get("skipped")))
PY
exit $rc
