#!/bin/bash
# Stops what scripts/web.sh and scripts/db.sh started, by the pids kept under .run/.
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/.run
for p in nginx fastcgi smtp mysql; do
  [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null
  rm -f "$RUN/$p.pid"
done
exit 0
