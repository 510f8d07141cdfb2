#!/bin/bash
# Stands in for SQL Server Express: bash stubs/SqlClient/pgdb.sh DBNAME [DATAFILE.sql]
# Starts a PostgreSQL server on PGHOST:PGPORT if none answers (data in .pgdata/), then (re)creates DBNAME
# with the domains uniqueidentifier and datetime, the schema src/Database/CaltaRix.sql and DATAFILE.
set -e
[ -n "$1" ] || { echo "usage: $0 DBNAME [DATAFILE.sql]" >&2; exit 2; }
ROOT=$(cd "$(dirname "$0")/../.." && pwd)
export PGHOST=${PGHOST:-localhost} PGPORT=${PGPORT:-5432} PGUSER=${PGUSER:-postgres}
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n1)
as() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if ! "$BIN/pg_isready" -q; then
    D=$ROOT/.pgdata
    mkdir -p "$D"
    if [ "$(id -u)" = 0 ]; then
        chown postgres: "$D"
        runuser -u postgres -- test -w "$D" || { D=/tmp/caltarix-pgdata; mkdir -p $D; chown postgres: $D; }
    fi
    if [ ! -f "$D/data/PG_VERSION" ]; then
        as "$BIN/initdb" -D "$D/data" -U postgres --auth=trust -E UTF8 --locale=C >/dev/null
        printf "listen_addresses='localhost'\nunix_socket_directories=''\n" >> "$D/data/postgresql.conf"
    fi
    as "$BIN/pg_ctl" -D "$D/data" -l "$D/log" -o "-p $PGPORT" -w start >/dev/null || { tail "$D/log"; exit 1; }
fi
P() { PGOPTIONS='-c client_min_messages=warning' "$BIN/psql" -X -v ON_ERROR_STOP=1 -q "$@"; }
echo 'DROP DATABASE IF EXISTS :"db" WITH (FORCE); CREATE DATABASE :"db";' | P -v db="$1" -d postgres
P -d "$1" -c 'CREATE DOMAIN uniqueidentifier AS uuid; CREATE DOMAIN datetime AS timestamp;' \
    -f "$ROOT/src/Database/CaltaRix.sql" ${2:+-f "$2"}
echo "database $1 ready on $PGHOST:$PGPORT"
