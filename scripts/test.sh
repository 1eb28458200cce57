#!/bin/bash
# Builds, starts the database and the site, runs every test, then stops what it started.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
cd "$ROOT"
[ "$NO_BUILD" = 1 ] || dotnet build EnterpriseApplications.sln -v q -nologo
STARTED=0
if ! curl -s -o /dev/null -m 5 http://127.0.0.1:8080/Index.aspx; then STARTED=1; fi
NO_BUILD=1 scripts/web.sh
set +e
dotnet test EnterpriseApplications.sln --no-build -nologo --logger "console;verbosity=normal"
RC=$?
[ $STARTED = 1 ] && scripts/stop.sh
exit $RC
