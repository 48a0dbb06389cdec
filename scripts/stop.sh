#!/usr/bin/env bash
# Stops every site and stand-in that scripts/start.sh started (by the pids under .run/).
# MariaDB keeps running: mariadb-admin --no-defaults --socket=.run/mariadb/mysqld.sock -uroot shutdown
set -uo pipefail
RUN="$(cd "$(dirname "$0")/.." && pwd)/.run"
for f in "$RUN"/*/nginx.pid "$RUN"/*/fastcgi.pid "$RUN"/standins/*.pid; do
  [ -f "$f" ] || continue
  pid=$(cat "$f")
  kill "$pid" 2>/dev/null && for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
  rm -f "$f"
  echo "stopped $(basename "$(dirname "$f")")/$(basename "$f" .pid)"
done
