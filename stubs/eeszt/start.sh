#!/usr/bin/env bash
# Stand-in for the EESZT agent: builds and starts (in the background) the agent of this folder, which
# answers the EESZT queue tables of the program's databases on the PostgreSQL stand-in
# (stubs/postgres): every database that has the EESZT_KOMMUNIKACIO table, or only those named in
# ELOJEGYZES_EESZT_DATABASES (comma-separated). Its store (what the EESZT holds: users, patients'
# documents and prescriptions, the drug catalogue; seed.json at first) is kept in
# $DIR/store/<database>-<oid>.json. Installs nothing; it starts the agent only when it is not running.
# Stop it with: kill "$(cat $DIR/agent.pid)"
set -euo pipefail

HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${ELOJEGYZES_PG_PORT:-55432}
DIR=${ELOJEGYZES_EESZT_DIR:-/tmp/elojegyzes-eeszt}
DATABASES=${ELOJEGYZES_EESZT_DATABASES:-*}

mkdir -p "$DIR/store"
if [ -s "$DIR/agent.pid" ] && kill -0 "$(cat "$DIR/agent.pid")" 2>/dev/null; then
    echo "EESZT stand-in already running (pid $(cat "$DIR/agent.pid")); store in $DIR/store"
    exit 0
fi

dotnet build "$HERE/Elojegyzes.EesztStandIn.csproj" -nologo -v q -o "$DIR/bin" >"$DIR/build.log" 2>&1 \
    || { cat "$DIR/build.log" >&2; exit 1; }
setsid nohup dotnet "$DIR/bin/Elojegyzes.EesztStandIn.dll" \
    --connection "Host=localhost;Port=$PORT;Database=postgres;Username=elojegyzes;Password=elojegyzes" \
    --databases "$DATABASES" --store "$DIR/store" --seed "$DIR/bin/seed.json" \
    >>"$DIR/agent.log" 2>&1 </dev/null &
echo $! >"$DIR/agent.pid"
for _ in $(seq 1 50); do
    grep -q "EESZT stand-in:" "$DIR/agent.log" 2>/dev/null && break
    kill -0 "$(cat "$DIR/agent.pid")" 2>/dev/null || { tail -20 "$DIR/agent.log" >&2; exit 1; }
    sleep 0.2
done
echo "EESZT stand-in running (pid $(cat "$DIR/agent.pid")), databases $DATABASES; store in $DIR/store"
