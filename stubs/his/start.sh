#!/bin/bash
# Stand-in for the hospital's HIS database server (a host system): starts a private PostgreSQL
# cluster on 127.0.0.1, creates database/user "his" with the sample table of his.sql and prints
# the ODBC connection string to put in HisConn.ConnStr (Data\SysPara.xml, DataSource 0).
# Installs nothing: needs Debian's postgresql, unixodbc and odbc-postgresql.
# Settings: HIS_PGPORT (default 55432), HIS_PGDATA (default /tmp/zendavo-his-pg).
# Stop it with: pg_ctl -D "$HIS_PGDATA" stop (as the postgres user when started by root).
set -euo pipefail
HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${HIS_PGPORT:-55432}
DATA=${HIS_PGDATA:-/tmp/zendavo-his-pg}
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
AS=()
if [ "$(id -u)" = 0 ]; then AS=(runuser -u postgres --); fi
if [ ! -f "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA"
    if [ "$(id -u)" = 0 ]; then chown postgres: "$DATA"; fi
    chmod 700 "$DATA"
    "${AS[@]}" "$BIN/initdb" -D "$DATA" -U postgres -E UTF8 --locale=C \
        --auth-local=trust --auth-host=scram-sha-256 >/dev/null
fi
if ! "${AS[@]}" "$BIN/pg_ctl" -D "$DATA" status >/dev/null 2>&1; then
    "${AS[@]}" "$BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w \
        -o "-p $PORT -k $DATA -c listen_addresses=127.0.0.1" start >/dev/null
fi
PSQL=("${AS[@]}" "$BIN/psql" -h "$DATA" -p "$PORT" -U postgres -v ON_ERROR_STOP=1 -qtA)
"${PSQL[@]}" -d postgres -c "select 1 from pg_roles where rolname='his'" | grep -q 1 ||
    "${PSQL[@]}" -d postgres -c "create role his login password 'his'" >/dev/null
"${PSQL[@]}" -d postgres -c "select 1 from pg_database where datname='his'" | grep -q 1 ||
    "${PSQL[@]}" -d postgres -c "create database his owner his encoding 'UTF8' template template0" >/dev/null
"${PSQL[@]}" -d his -c "set role his" -c "set client_min_messages=warning" -f - < "$HERE/his.sql" >/dev/null
echo "Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=$PORT;Database=his;Uid=his;Pwd=his;"
