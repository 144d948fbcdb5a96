#!/usr/bin/env bash
# Stand-in for SimplePay (OTP Mobil card payment, API v2): builds stubs/SimplePay and starts it in
# the background on localhost:5084 (ELOJEGYZES_SIMPLEPAY_PORT), unless something already answers
# there. Merchant accounts come from the program's Development settings
# (Elojegyzes.Web/appsettings.Development.json, section SimplePay; ELOJEGYZES_SIMPLEPAY_SETTINGS
# names another file). Output and pid in /tmp/elojegyzes-simplepay-<port>; stop it with
# kill "$(cat /tmp/elojegyzes-simplepay-5084/pid)". Installs nothing; running it again is harmless.
set -euo pipefail
cd "$(dirname "$0")"

PORT=${ELOJEGYZES_SIMPLEPAY_PORT:-5084}
SETTINGS=$(realpath "${ELOJEGYZES_SIMPLEPAY_SETTINGS:-../../Elojegyzes.Web/appsettings.Development.json}")
DIR=/tmp/elojegyzes-simplepay-$PORT
URL=http://localhost:$PORT

answers() { (exec 3<>"/dev/tcp/localhost/$PORT") 2>/dev/null; }

if ! answers; then
    mkdir -p "$DIR"
    dotnet build SimplePayStandIn.csproj -c Release -o "$DIR/bin" --nologo -v q >"$DIR/build.log" 2>&1 \
        || { cat "$DIR/build.log"; exit 1; }
    nohup dotnet "$DIR/bin/SimplePayStandIn.dll" --urls "$URL" --settings "$SETTINGS" >"$DIR/log" 2>&1 &
    echo $! >"$DIR/pid"
    for _ in $(seq 60); do answers && break; sleep 0.5; done
    answers || { cat "$DIR/log"; exit 1; }
fi

echo "$URL"
