#!/usr/bin/env bash
# Stand-in for SQL Server: starts a local PostgreSQL 15 cluster (Debian package postgresql) for the
# program and its tests. Installs nothing. Creates the cluster on first run, starts it when it is not
# running, and makes the login role and the database; running it again changes nothing.
# Listens on localhost only. As root it runs the server as the postgres OS user.
set -euo pipefail

PGBIN=/usr/lib/postgresql/15/bin
PORT=${ELOJEGYZES_PG_PORT:-55432}
DATA=${ELOJEGYZES_PGDATA:-/tmp/elojegyzes-pg-$PORT}
DB=elojegyzes
ROLE=elojegyzes
PASSWORD=elojegyzes

as_owner() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

if [ ! -s "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA"
    [ "$(id -u)" = 0 ] && chown postgres: "$DATA"
    as_owner "$PGBIN/initdb" -D "$DATA" -U postgres -E UTF8 --locale=C.UTF-8 \
        --auth-local=trust --auth-host=scram-sha-256 >/dev/null
    printf "listen_addresses = 'localhost'\nport = %s\nunix_socket_directories = '%s'\n" \
        "$PORT" "$DATA" | as_owner tee -a "$DATA/postgresql.conf" >/dev/null
fi

if ! as_owner "$PGBIN/pg_ctl" -D "$DATA" status >/dev/null 2>&1; then
    # Each test class runs the program on a database of its own, each with its connection pool.
    as_owner "$PGBIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -o "-c max_connections=400" -w start >/dev/null
fi

psql_su() { as_owner "$PGBIN/psql" -h "$DATA" -p "$PORT" -U postgres -d postgres -v ON_ERROR_STOP=1 -tAq "$@"; }
if [ -z "$(psql_su -c "SELECT 1 FROM pg_roles WHERE rolname = '$ROLE'")" ]; then
    psql_su -c "CREATE ROLE $ROLE LOGIN CREATEDB PASSWORD '$PASSWORD'"
fi
if [ -z "$(psql_su -c "SELECT 1 FROM pg_database WHERE datname = '$DB'")" ]; then
    psql_su -c "CREATE DATABASE $DB OWNER $ROLE"
fi

echo "Host=localhost;Port=$PORT;Database=$DB;Username=$ROLE;Password=$PASSWORD"
