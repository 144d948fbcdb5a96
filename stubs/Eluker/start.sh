#!/usr/bin/env bash
# Stand-in for NEAK eLÜKER (travel-cost requests): builds stubs/Eluker and starts it in the background on
# localhost:5083 (ELOJEGYZES_ELUKER_PORT; the program's setting ElukerURL points there), unless something
# already answers there. Requests it receives are kept in /tmp/elojegyzes-eluker-<port>/requests.json;
# output and pid in that folder; stop it with kill "$(cat /tmp/elojegyzes-eluker-5083/pid)".
# Installs nothing; running it again is harmless.
set -euo pipefail
cd "$(dirname "$0")"

PORT=${ELOJEGYZES_ELUKER_PORT:-5083}
DIR=/tmp/elojegyzes-eluker-$PORT
URL=http://localhost:$PORT

answers() { (exec 3<>"/dev/tcp/localhost/$PORT") 2>/dev/null; }

if ! answers; then
    mkdir -p "$DIR"
    dotnet build ElukerStandIn.csproj -c Release -o "$DIR/bin" --nologo -v q >"$DIR/build.log" 2>&1 \
        || { cat "$DIR/build.log"; exit 1; }
    ELOJEGYZES_ELUKER_DIR="$DIR" nohup dotnet "$DIR/bin/ElukerStandIn.dll" --urls "$URL" >"$DIR/log" 2>&1 &
    echo $! >"$DIR/pid"
    for _ in $(seq 60); do answers && break; sleep 0.5; done
    answers || { cat "$DIR/log"; exit 1; }
fi

echo "$URL"
