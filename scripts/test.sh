#!/usr/bin/env bash
# Builds the test database, the program and the tests, runs the tests and prints
# "N passed, N failed".
source "$(dirname "$0")/setup.sh"
make_db restaurant_template
make_queues restaurant_template
cd "$ROOT"
dotnet build tests/Restaurant.Tests -nologo -v q -clp:ErrorsOnly
RUNNER=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472)
rm -f /tmp/restaurant-tests.xml
set +e
mono "$RUNNER/xunit.console.exe" tests/Restaurant.Tests/bin/Debug/net48/Restaurant.Tests.dll -noshadow -parallel none -xml /tmp/restaurant-tests.xml "$@"
rc=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("/tmp/restaurant-tests.xml").getroot().find("assembly")
print("%s passed, %s failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors"))))
PY
exit $rc
