#!/usr/bin/env bash
# PostgreSQL for the system repository on 127.0.0.1, with a data folder of its own (as .ci/mariadb.sh for MariaDB).
#   bash 002_FenlaVanCommon/db/postgres/postgres.sh start   install (if missing), start, create the database, load schema and seed
#   bash 002_FenlaVanCommon/db/postgres/postgres.sh stop
# Settings (environment): FENLAVAN_PG_PORT (5433), FENLAVAN_PG_NAME (fenlavan), FENLAVAN_PG_DIR (/tmp/fenlavan-postgres)
# The database (dropped and made anew by start) belongs to the user fenlavan / fenlavan. Loaded: 01-schema.sql here,
# then the shared ../0N-*.sql but ../01-schema.sql (MariaDB's), then this folder's other 0N-*.sql (PostgreSQL's own rows).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
port=${FENLAVAN_PG_PORT:-5433}
name=${FENLAVAN_PG_NAME:-fenlavan}
dir=${FENLAVAN_PG_DIR:-/tmp/fenlavan-postgres}

bindir() { ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1; }
# the server does not run as root: root runs it as the user postgres that Debian's package makes
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
client() { as_pg "$(bindir)/psql" -X -q -h "$dir" -p "$port" -v ON_ERROR_STOP=1 "$@"; }

case "${1:-start}" in
start)
  if [ -z "$(bindir)" ] || [ ! -x "$(bindir)/postgres" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
  fi
  bin=$(bindir)
  mkdir -p "$dir"
  [ "$(id -u)" = 0 ] && chown postgres "$dir"
  if [ ! -f "$dir/data/PG_VERSION" ]; then
    as_pg "$bin/initdb" -D "$dir/data" -U postgres -E UTF8 --locale=C.UTF-8 --auth-local=trust --auth-host=scram-sha-256 >/dev/null
  fi
  if ! client -U postgres -d postgres -c 'select 1' >/dev/null 2>&1; then
    as_pg "$bin/pg_ctl" -D "$dir/data" -l "$dir/postgres.log" -w -t 60 \
      -o "-c listen_addresses=127.0.0.1 -p $port -k $dir" start >/dev/null
  fi
  client -U postgres -d postgres <<EOF >/dev/null
SET client_min_messages = warning;
SELECT 'CREATE ROLE fenlavan LOGIN' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'fenlavan') \gexec
ALTER ROLE fenlavan PASSWORD 'fenlavan';
DROP DATABASE IF EXISTS "$name" WITH (FORCE);
CREATE DATABASE "$name" OWNER fenlavan ENCODING 'UTF8';
EOF
  load() { client -U fenlavan -d "$name" -f - < "$1" >/dev/null; }
  load "$here/01-schema.sql"
  for f in "$here"/../0*.sql; do
    [ -f "$f" ] && [ "$(basename "$f")" != 01-schema.sql ] || continue
    if grep -q '^INSERT IGNORE INTO' "$f"; then
      # MariaDB's INSERT IGNORE: statement by statement, one whose row is there already is left out (other errors show)
      sed 's/^INSERT IGNORE INTO/INSERT INTO/' "$f" | as_pg "$bin/psql" -X -q -h "$dir" -p "$port" -U fenlavan -d "$name" -f - 2>&1 >/dev/null \
        | grep -v 'duplicate key value violates unique constraint\|^DETAIL:  Key .* already exists' >&2 || true
    else
      load "$f"
    fi
  done
  for f in "$here"/0*.sql; do
    [ -f "$f" ] && [ "$(basename "$f")" != 01-schema.sql ] && load "$f"
  done
  echo "PostgreSQL on 127.0.0.1:$port database $name (user fenlavan / fenlavan)"
  ;;
stop)
  bin=$(bindir)
  [ -n "$bin" ] && [ -f "$dir/data/postmaster.pid" ] && as_pg "$bin/pg_ctl" -D "$dir/data" -m fast stop >/dev/null 2>&1 || true
  ;;
esac
