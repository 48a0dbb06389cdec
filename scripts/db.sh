#!/usr/bin/env bash
# Starts MariaDB (standing in for SQL Server) with its own data folder under .run/mariadb, on
# 127.0.0.1:${DB_PORT:-3306}, creates the databases b2b and welbefen with the user the Web.config files
# name, and loads each data layer's schema into a database that has none yet. zallelor is created by
# Entity Framework on first use (its initializer refuses an existing database without its model).
# --fresh drops and reloads b2b and welbefen.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
DB_DIR="$ROOT/.run/mariadb"
DB_PORT=${DB_PORT:-3306}
SOCK="$DB_DIR/mysqld.sock"
SQL="mariadb --no-defaults --socket=$SOCK -uroot"
command -v mariadbd >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null; }
if ! mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1; then
  mkdir -p "$DB_DIR"
  if [ ! -d "$DB_DIR/data/mysql" ]; then
    mariadb-install-db --no-defaults --user=root --datadir="$DB_DIR/data" --auth-root-authentication-method=normal \
      --skip-test-db --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci >"$DB_DIR/install.log" 2>&1
  fi
  mariadbd --no-defaults --user=root --datadir="$DB_DIR/data" --socket="$SOCK" --pid-file="$DB_DIR/mysqld.pid" \
    --log-error="$DB_DIR/error.log" --bind-address=127.0.0.1 --port="$DB_PORT" --skip-name-resolve \
    --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci >/dev/null 2>&1 &
  for _ in $(seq 1 300); do mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1 && break; sleep 0.1; done
  mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null || { cat "$DB_DIR/error.log"; exit 1; }
fi
$SQL <<'SQLEOF'
CREATE USER IF NOT EXISTS 'program'@'127.0.0.1' IDENTIFIED BY 'Pr0gram!';
CREATE USER IF NOT EXISTS 'program'@'localhost' IDENTIFIED BY 'Pr0gram!';
GRANT ALL PRIVILEGES ON *.* TO 'program'@'127.0.0.1', 'program'@'localhost';
SQLEOF
load() { # database, folder of .sql files
  if [ "${1:-}" != "" ] && { [ "${FRESH:-}" = 1 ] || [ -z "$($SQL -N -e "SHOW DATABASES LIKE '$1'")" ]; }; then
    $SQL -e "DROP DATABASE IF EXISTS $1; CREATE DATABASE $1;"
    for f in "$2"/*.sql; do [ -e "$f" ] && $SQL "$1" < "$f"; done
    echo "loaded $1"
  fi
}
[ "${1:-}" = "--fresh" ] && FRESH=1
load b2b "$ROOT/008_B2BDataLayer/database"
load welbefen "$ROOT/006_DLWelbefenclasses/database"
echo "MariaDB on 127.0.0.1:$DB_PORT"
