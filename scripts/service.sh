#!/bin/bash
# Builds (unless NO_BUILD=1), starts the database, then runs TimeCheckDataProcessService under mono-service in the
# foreground until Ctrl-C. Its output goes to .run/service.log, its event log (EventLog entries) to files under
# .run/eventlog/ (MONO_EVENTLOG_TYPE=local). The service's own timer processes punches every 180 s.
# SERVICE_DIR=<folder> runs an installed copy (scripts/install-service.sh) instead of service/bin.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/.run
BIN=${SERVICE_DIR:-$ROOT/service/bin}
mkdir -p "$RUN/eventlog"
[ "$NO_BUILD" = 1 ] || dotnet build "$ROOT/service/TimeCheckDataProcessService.csproj" -v q -nologo
"$ROOT/scripts/db.sh"
rm -f "$RUN/service.lock"
cd "$BIN"
MONO_EVENTLOG_TYPE=local:"$RUN/eventlog" mono-service --no-daemon -l:"$RUN/service.lock" -d:"$BIN" \
  -n:TimeCheckDataProcessService TimeCheckDataProcessService.exe >>"$RUN/service.log" 2>&1 &
PID=$!
echo $PID >"$RUN/service.pid"
trap 'kill -TERM $PID 2>/dev/null; wait $PID; rm -f "$RUN/service.pid" "$RUN/service.lock"; echo "service stopped"; exit 0' INT TERM
echo "service running (pid $PID); log: $RUN/service.log, event log: $RUN/eventlog/; Ctrl-C stops it"
wait $PID
