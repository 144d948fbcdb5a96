#!/usr/bin/env bash
# Stand-in for the SSO sign-in service (OpenID Connect provider): builds stubs/Sso and starts it in the
# background on localhost:5085 (ELOJEGYZES_SSO_PORT), unless something already answers there. Clients
# and users come from sso.json beside this file (ELOJEGYZES_SSO_SETTINGS names another file). Output
# and pid in /tmp/elojegyzes-sso-<port>; stop it with kill "$(cat /tmp/elojegyzes-sso-5085/pid)".
# Installs nothing; running it again is harmless.
set -euo pipefail
cd "$(dirname "$0")"

PORT=${ELOJEGYZES_SSO_PORT:-5085}
SETTINGS=$(realpath "${ELOJEGYZES_SSO_SETTINGS:-sso.json}")
DIR=/tmp/elojegyzes-sso-$PORT
URL=http://localhost:$PORT

answers() { (exec 3<>"/dev/tcp/localhost/$PORT") 2>/dev/null; }

if ! answers; then
    mkdir -p "$DIR"
    dotnet build SsoStandIn.csproj -c Release -o "$DIR/bin" --nologo -v q >"$DIR/build.log" 2>&1 \
        || { cat "$DIR/build.log"; exit 1; }
    nohup dotnet "$DIR/bin/SsoStandIn.dll" --urls "$URL" --settings "$SETTINGS" >"$DIR/log" 2>&1 &
    echo $! >"$DIR/pid"
    for _ in $(seq 60); do answers && break; sleep 0.5; done
    answers || { cat "$DIR/log"; exit 1; }
fi

echo "$URL"
