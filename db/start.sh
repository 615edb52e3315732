#!/usr/bin/env bash
# Starts the project's own PostgreSQL cluster (.db/ under the repo root) on 127.0.0.1:55432 and loads the database
# "wbs" (role wbs, password wbs) fresh from db/schema.sql and db/seed.sql. Installs Debian's postgresql if missing.
# Safe to run again: a running cluster is left running, only the database is dropped and made anew.
set -euo pipefail
ROOT="$(cd "$(dirname "$(readlink -f "$0")")/.." && pwd)"
DATA="$ROOT/.db"
PORT=55432
DB="${WBS_DB:-wbs}"   # another database name lets several runs share the cluster

pgbin() { ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1; }
if [ -z "$(pgbin)" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql postgresql-contrib >/dev/null
fi
BIN="$(pgbin)"

# postgres refuses to run as root: then the cluster belongs to the OS user postgres.
if [ "$(id -u)" = 0 ]; then
    OSUSER=postgres
    asowner() { runuser -u "$OSUSER" -- "$@"; }
else
    OSUSER="$(id -un)"
    asowner() { "$@"; }
fi

if [ ! -f "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA"
    chown "$OSUSER" "$DATA"
    chmod 700 "$DATA"
    asowner "$BIN/initdb" -D "$DATA" -U postgres -E UTF8 --locale=C.UTF-8 \
        --auth-local=peer --auth-host=scram-sha-256 >/dev/null
    cat >> "$DATA/postgresql.conf" <<EOF
listen_addresses = '127.0.0.1'
port = $PORT
unix_socket_directories = '$DATA'
datestyle = 'iso, mdy'
EOF
    # peer authentication maps the cluster owner's OS user to the superuser postgres.
    echo "local all postgres peer map=owner" > "$DATA/pg_hba.conf.new"
    grep -v '^local' "$DATA/pg_hba.conf" >> "$DATA/pg_hba.conf.new"
    mv "$DATA/pg_hba.conf.new" "$DATA/pg_hba.conf"
    echo "owner $OSUSER postgres" >> "$DATA/pg_ident.conf"
    chown "$OSUSER" "$DATA/pg_hba.conf"
fi

if ! asowner "$BIN/pg_ctl" -D "$DATA" status >/dev/null 2>&1; then
    asowner "$BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w start >/dev/null
fi

psql_su() { asowner "$BIN/psql" -h "$DATA" -p "$PORT" -U postgres -X -q -v ON_ERROR_STOP=1 "$@"; }
psql_su -d postgres <<EOF
SET client_min_messages = warning;
DO \$\$BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'wbs') THEN CREATE ROLE wbs LOGIN PASSWORD 'wbs'; END IF;
END\$\$;
DROP DATABASE IF EXISTS $DB WITH (FORCE);
CREATE DATABASE $DB OWNER wbs ENCODING 'UTF8' TEMPLATE template0;
EOF
# citext is created by the superuser; the tables are created by (and belong to) wbs.
psql_su -d "$DB" -c "CREATE EXTENSION IF NOT EXISTS citext"
export PGPASSWORD=wbs PGOPTIONS="-c client_min_messages=warning"
for f in schema.sql seed.sql; do
    "$BIN/psql" -h 127.0.0.1 -p "$PORT" -U wbs -d "$DB" -X -q -v ON_ERROR_STOP=1 -f "$ROOT/db/$f" >/dev/null
done
echo "database $DB ready on 127.0.0.1:$PORT"
