#!/bin/bash
# Builds, starts the database, the site (fastcgi-mono-server4 on 127.0.0.1:9000) and nginx on
# http://127.0.0.1:8080/ ; everything runs in the background, its pids and logs under .run/.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/.run
mkdir -p "$RUN/nginx"
[ "$NO_BUILD" = 1 ] || dotnet build "$ROOT/EnterpriseApplications.sln" -v q -nologo
"$ROOT/scripts/db.sh"
if ! [ -f "$RUN/fastcgi.pid" ] || ! kill -0 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null; then
  rm -rf "$RUN/aspnet" && mkdir -p "$RUN/aspnet"
  TMPDIR="$RUN/aspnet" fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
  echo $! >"$RUN/fastcgi.pid"
fi
sed "s#@ROOT@#$ROOT#g" "$ROOT/scripts/nginx.conf" >"$RUN/nginx.conf"
if ! [ -f "$RUN/nginx.pid" ] || ! kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null; then
  nginx -c "$RUN/nginx.conf" -p "$RUN"
fi
# The SMTP server that the site's e-mails go to (SmtpHost/SmtpPort in web/web.config): aiosmtpd (Debian's python3-aiosmtpd),
# which writes every message it receives to .run/smtp.log.
if ! [ -f "$RUN/smtp.pid" ] || ! kill -0 "$(cat "$RUN/smtp.pid")" 2>/dev/null; then
  /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >>"$RUN/smtp.log" 2>&1 &
  echo $! >"$RUN/smtp.pid"
fi
for i in $(seq 1 120); do
  [ "$(curl -s -o /dev/null -w "%{http_code}" -m 60 http://127.0.0.1:8080/Index.aspx)" != 502 ] && break
  sleep 1
done
echo "site: http://127.0.0.1:8080/Index.aspx"
