#!/usr/bin/env bash
# Stand-in for the Dorlenix invoicing service (SOAP 1.1): builds stubs/Dorlenix and starts it in the
# background on localhost:${DORLENIX_PORT:-5081} unless it already answers there; prints the endpoint
# that the program's Dorlenix:Endpoint setting names. Log and pid in /tmp/dorlenix-standin-<port>.*.
# Stop it with: kill "$(cat /tmp/dorlenix-standin-<port>.pid)". It keeps what it is sent in memory.
set -euo pipefail

DIR="$(cd "$(dirname "$0")" && pwd)"
PORT=${DORLENIX_PORT:-5081}
URL="http://localhost:$PORT"
RUN=/tmp/dorlenix-standin-$PORT

answers() { curl -fs "$URL/" 2>/dev/null | grep -q "Dorlenix stand-in"; }

if ! answers; then
    dotnet build "$DIR/Dorlenix.StandIn.csproj" -c Release -nologo -v q >/dev/null
    nohup dotnet "$DIR/bin/Release/net10.0/Dorlenix.StandIn.dll" --urls "$URL" >"$RUN.log" 2>&1 &
    echo $! >"$RUN.pid"
    for _ in $(seq 60); do answers && break; sleep 0.5; done
    answers || { echo "Dorlenix stand-in did not start, see $RUN.log" >&2; exit 1; }
fi

echo "$URL/ws_imxv1.asmx"
