#!/usr/bin/env bash
# Stand-in for the SMTP server (EmailService's outbox, EmailSender): builds and starts the local SMTP
# stand-in of this folder on localhost:587 (STARTTLS, AUTH PLAIN/LOGIN with user noreply@localhost and
# password elojegyzes, as appsettings.Development.json's MailSettings say). Every accepted message is kept as
# a plain file in $DIR/mail/*.eml. Installs nothing.
# First run: makes a small certificate authority and a server certificate for localhost / 127.0.0.1 / ::1
# with openssl, and (as root) has the machine trust the authority (/usr/local/share/ca-certificates +
# update-ca-certificates), so that SmtpClient's certificate check passes as it is. Running it again changes
# nothing; it starts the server only when nothing answers on the port.
set -euo pipefail

HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${ELOJEGYZES_SMTP_PORT:-587}
DIR=${ELOJEGYZES_SMTP_DIR:-/tmp/elojegyzes-smtp-$PORT}
USER_NAME=${ELOJEGYZES_SMTP_USER:-noreply@localhost}
PASSWORD=${ELOJEGYZES_SMTP_PASSWORD:-elojegyzes}
TLS=$DIR/tls
TRUSTED=/usr/local/share/ca-certificates/elojegyzes-smtp-standin.crt

mkdir -p "$DIR/mail" "$TLS"

if [ ! -s "$TLS/server.crt" ] || [ ! -s "$TLS/server.key" ] || [ ! -s "$TLS/ca.crt" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -sha256 \
        -keyout "$TLS/ca.key" -out "$TLS/ca.crt" -subj "/CN=Elojegyzes SMTP stand-in CA" \
        -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
    openssl req -newkey rsa:2048 -nodes -sha256 -keyout "$TLS/server.key" -out "$TLS/server.csr" \
        -subj "/CN=localhost" 2>/dev/null
    printf 'basicConstraints=CA:FALSE\nkeyUsage=critical,digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\nsubjectAltName=DNS:localhost,IP:127.0.0.1,IP:::1\n' >"$TLS/server.ext"
    openssl x509 -req -in "$TLS/server.csr" -CA "$TLS/ca.crt" -CAkey "$TLS/ca.key" -CAcreateserial \
        -days 3650 -sha256 -extfile "$TLS/server.ext" -out "$TLS/server.crt" 2>/dev/null
    chmod 600 "$TLS/ca.key" "$TLS/server.key"
fi

if ! cmp -s "$TLS/ca.crt" "$TRUSTED" 2>/dev/null; then
    if [ "$(id -u)" = 0 ]; then
        cp "$TLS/ca.crt" "$TRUSTED"
        update-ca-certificates >/dev/null 2>&1
    else
        echo "not root: the machine does not trust $TLS/ca.crt yet (copy it to $TRUSTED and run update-ca-certificates as root)" >&2
    fi
fi

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; }

if ! listening; then
    dotnet build "$HERE/Elojegyzes.SmtpStandIn.csproj" -nologo -v q -o "$DIR/bin" >"$DIR/build.log" 2>&1 \
        || { cat "$DIR/build.log" >&2; exit 1; }
    setsid nohup dotnet "$DIR/bin/Elojegyzes.SmtpStandIn.dll" --port "$PORT" --mail-dir "$DIR/mail" \
        --cert "$TLS/server.crt" --key "$TLS/server.key" --user "$USER_NAME" --password "$PASSWORD" \
        >>"$DIR/smtp.log" 2>&1 </dev/null &
    echo $! >"$DIR/smtp.pid"
    for _ in $(seq 1 100); do
        listening && break
        kill -0 "$(cat "$DIR/smtp.pid")" 2>/dev/null || { tail -20 "$DIR/smtp.log" >&2; exit 1; }
        sleep 0.2
    done
    listening || { echo "SMTP stand-in did not start on port $PORT (see $DIR/smtp.log)" >&2; exit 1; }
fi

echo "SMTP localhost:$PORT (STARTTLS, AUTH $USER_NAME); mail kept in $DIR/mail"
