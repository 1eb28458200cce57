#!/bin/bash
# Starts MariaDB on 127.0.0.1:3306 with its data under .run/; a new data folder gets the database
# timecheck, its user and db/schema.sql, db/procedures.sql, db/seed.sql.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/.run
SOCK=$RUN/mysql.sock
mkdir -p "$RUN"
if mariadb-admin --socket="$SOCK" -uroot ping >/dev/null 2>&1; then exit 0; fi
NEW=0
if [ ! -d "$RUN/mysql" ]; then
  mariadb-install-db --datadir="$RUN/mysql" --user=root --lower-case-table-names=1 >"$RUN/mysql-install.log" 2>&1
  NEW=1
fi
mariadbd --datadir="$RUN/mysql" --socket="$SOCK" --port=3306 --bind-address=127.0.0.1 --user=root \
  --pid-file="$RUN/mysql.pid" --log-error="$RUN/mysql.log" --lower-case-table-names=1 --skip-name-resolve >/dev/null 2>&1 &
for i in $(seq 1 60); do
  mariadb-admin --socket="$SOCK" -uroot ping >/dev/null 2>&1 && break
  sleep 1
done
if [ $NEW = 1 ]; then
  mariadb --socket="$SOCK" -uroot <<SQL
CREATE DATABASE timecheck;
CREATE USER 'timecheck'@'127.0.0.1' IDENTIFIED BY 'timecheck';
CREATE USER 'timecheck'@'localhost' IDENTIFIED BY 'timecheck';
GRANT ALL ON timecheck.* TO 'timecheck'@'127.0.0.1';
GRANT ALL ON timecheck.* TO 'timecheck'@'localhost';
SQL
  for f in schema procedures seed; do
    mariadb --socket="$SOCK" -uroot timecheck <"$ROOT/db/$f.sql"
  done
fi
