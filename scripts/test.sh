#!/usr/bin/env bash
# Builds the test database, the program and the tests, runs the tests and prints
# "N passed, N failed".
source "$(dirname "$0")/setup.sh"
# The test database is named after the checkout's folder, so that checkouts don't share one.
DB=restaurant_test_$(basename "$ROOT" | tr -c 'a-z0-9\n' '_')
make_db ${DB}_template
make_queues ${DB}_template
# Under `flock /tmp/pos-test.lock`, the lock is needed only up to here.
for fd in /proc/$$/fd/*; do [ "$(readlink "$fd")" = /tmp/pos-test.lock ] && flock -u "${fd##*/}"; done
cd "$ROOT"
dotnet build tests/Restaurant.Tests -nologo -v q -clp:ErrorsOnly
sed -i "s/Initial Catalog=[a-z0-9_]*;/Initial Catalog=$DB;/" tests/Restaurant.Tests/bin/Debug/net48/Restaurant.Tests.dll.config
RUNNER=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472)
rm -f /tmp/$DB.xml
set +e
timeout -k 10 1200 mono "$RUNNER/xunit.console.exe" tests/Restaurant.Tests/bin/Debug/net48/Restaurant.Tests.dll -noshadow -parallel none -xml /tmp/$DB.xml "$@"
rc=$?
set -e
python3 - /tmp/$DB.xml <<'PY'
import xml.etree.ElementTree as ET
import sys
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print("%s passed, %s failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors"))))
PY
exit $rc
