#!/usr/bin/env bash
# MariaDB for the system repository on 127.0.0.1, with a data folder of its own.
#   bash .ci/mariadb.sh start   install (if missing), start, create the database, load schema and seed
#   bash .ci/mariadb.sh serve   install (if missing) and start, keeping the database as it is
#   bash .ci/mariadb.sh stop
# Settings (environment): FENLAVAN_DB_PORT (3307), FENLAVAN_DB_NAME (fenlavan), FENLAVAN_DB_DIR (/tmp/fenlavan-mariadb)
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
port=${FENLAVAN_DB_PORT:-3307}
name=${FENLAVAN_DB_NAME:-fenlavan}
dir=${FENLAVAN_DB_DIR:-/tmp/fenlavan-mariadb}
sock=$dir/mariadb.sock
client() { mariadb --socket="$sock" -uroot "$@"; }

case "${1:-start}" in
start|serve)
  if ! command -v mariadbd >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server mariadb-client >/dev/null
  fi
  if [ ! -d "$dir/data/mysql" ]; then
    mkdir -p "$dir/data"
    mariadb-install-db --datadir="$dir/data" --user=root --auth-root-authentication-method=normal >/dev/null
  fi
  if ! client -e 'select 1' >/dev/null 2>&1; then
    mariadbd --datadir="$dir/data" --socket="$sock" --port="$port" --bind-address=127.0.0.1 --user=root \
      --pid-file="$dir/mariadb.pid" --log-error="$dir/mariadb.err" --lower-case-table-names=1 >/dev/null 2>&1 &
    for _ in $(seq 60); do client -e 'select 1' >/dev/null 2>&1 && break; sleep 0.5; done
  fi
  [ "$1" = serve ] && exit 0
  client -e "DROP DATABASE IF EXISTS \`$name\`; CREATE DATABASE \`$name\` CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'fenlavan'@'127.0.0.1' IDENTIFIED BY 'fenlavan';
    GRANT ALL ON *.* TO 'fenlavan'@'127.0.0.1'; FLUSH PRIVILEGES;"
  for f in "$root"/002_FenlaVanCommon/db/*.sql; do [ -f "$f" ] && client "$name" < "$f"; done
  echo "MariaDB on 127.0.0.1:$port database $name (user fenlavan / fenlavan)"
  ;;
stop)
  [ -f "$dir/mariadb.pid" ] && kill "$(cat "$dir/mariadb.pid")" 2>/dev/null || true
  ;;
esac
