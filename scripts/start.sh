#!/usr/bin/env bash
# Builds, deploys and serves one site (or `all`): bash scripts/start.sh SITE
# Each site is nginx-light (HTTP port) in front of fastcgi-mono-server4 (FastCGI port), both on
# 127.0.0.1, with their configuration, logs and pids under .run/SITE. Starting a site that runs
# already restarts it. scripts/stop.sh stops every site and stand-in.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN="$ROOT/.run"

# One case per site. APPS: one "URLPATH SITEDIR CSPROJ" line per application (SITEDIR holds the
# code-behind and markup and gets the build of CSPROJ in its bin/; paths relative to the repo).
# PORT/FCGI: nginx and FastCGI ports. DB=1: the site needs MariaDB (scripts/db.sh).
# STANDINS: names from standin() below. INDEX: default document of the root application (empty for
# an MVC site: its routes take every path, "/" and "Access/" included).
# ALIASES: one "URLPATH RUNDIR" line per folder under .run/ that nginx serves as static files (uploads).
# A URLPATH "+/PATH" (listed after "/") is served inside the root application: its SITEDIR is linked
# in at PATH and its build goes into the root's bin/.
# SERVER: nginx directives added to the site's server block.
site() {
  APPS=""; PORT=""; FCGI=""; DB=0; STANDINS=""; INDEX="Default.aspx"; ALIASES=""; SERVER=""
  case "$1" in
    zallelor)
      APPS="/ 002_ZalleLor/src 002_ZalleLor/src/ZalleLor.csproj"
      PORT=8086; FCGI=9086; DB=1; STANDINS="smtp-zallelor"; INDEX=""
      ALIASES="/CompanyLogos upload/zallelor/CompanyLogoFolder
/QuestionImages upload/zallelor/QuestionImageFolder" ;;
    b2b)
      APPS="/ 001_WebLayout/src/WebLayout 001_WebLayout/src/WebLayout/WebLayout.csproj
+/WebAdministrator 001_WebLayout/src/WebAdministrator 001_WebLayout/src/WebAdministrator/WebAdministrator.csproj"
      PORT=8081; FCGI=9081; DB=1; INDEX="index.aspx"
      # A company mini-site's /{name}/..., as productdetail links it, goes to the minisites site: what WebLayout answers
      # 404, and its /{name}/*.html pages, which post back (a post to a path WebLayout does not know fails before the 404).
      SERVER='    fastcgi_intercept_errors on; error_page 404 = @minisites;\n    location ~ ^/[^/]+/[^/]+[.]html$ { try_files $uri @minisites; }\n    location @minisites { fastcgi_pass 127.0.0.1:9082; include /etc/nginx/fastcgi_params; fastcgi_param SCRIPT_FILENAME $document_root$fastcgi_script_name; fastcgi_param PATH_INFO ""; }\n' ;;
    testing)
      APPS="/ 001_WebLayout/src/Testing 001_WebLayout/src/Testing/Testing.csproj"
      PORT=8087; FCGI=9087; INDEX="404.aspx" ;;
    dotnetversion)
      APPS="/ 005_DotNetVersion/src 005_DotNetVersion/src/DotNetVersion.csproj"
      PORT=8085; FCGI=9085; INDEX="default.aspx" ;;
    welbefen)
      APPS="/ 003_TaldaNex/src 003_TaldaNex/src/TaldaNex.csproj"
      PORT=8084; FCGI=9084; DB=1; STANDINS="payment video facebook"; INDEX="Default1.aspx" ;;
    minisites)
      # The mini-sites show the photos that WebLayout's pages upload: /Uploads is WebLayout's.
      APPS="/ 001_WebLayout/src/MiniWebSites 001_WebLayout/src/MiniWebSites/MiniWebSites.csproj"
      PORT=8082; FCGI=9082; DB=1; INDEX="index.html"
      mkdir -p "$ROOT/001_WebLayout/src/WebLayout/Uploads"
      ln -sfn ../WebLayout/Uploads "$ROOT/001_WebLayout/src/MiniWebSites/Uploads" ;;
    shopping)
      APPS="/ 004_Shopping/src/Shopping 004_Shopping/src/Shopping/Shopping.csproj"
      PORT=8083; FCGI=9083; DB=1 ;;
    *) return 1 ;;
  esac
}
SITES="b2b minisites shopping welbefen dotnetversion zallelor testing"

# One case per stand-in: print its port and the command that serves it (run from the repo root).
standin() {
  case "$1" in
    smtp-zallelor) echo "2586 python3 stubs/smtp/smtp_pickup.py 2586 .run/mail/zallelor" ;;
    payment) echo "8091 python3 stubs/payment/payment_service.py 8091" ;;
    video) echo "8090 python3 stubs/videoservice/videoservice.py --port 8090 --dir $RUN/videoservice" ;;
    facebook) echo "8092 python3 stubs/facebook/facebook.py --port 8092" ;;
  esac
}

start_standin() { # name
  local cmd port
  read -r port cmd < <(standin "$1")
  local pidf="$RUN/standins/$1.pid"
  [ -f "$pidf" ] && kill "$(cat "$pidf")" 2>/dev/null && sleep 0.5
  mkdir -p "$RUN/standins"
  daemon "$RUN/standins/$1" bash -c "$cmd"
  wait_http "http://127.0.0.1:$port/" "$1" "$RUN/standins/$1.log"
}

daemon() { # pid/log path without extension, command...: runs it in its own session from the repo root
  local base=$1; shift
  rm -f "$base.pid"
  (cd "$ROOT" && exec setsid bash -c 'echo $$ >"$0.pid"; exec "$@"' "$base" "$@") >"$base.log" 2>&1 </dev/null &
  for _ in $(seq 1 50); do [ -s "$base.pid" ] && return 0; sleep 0.1; done
}

wait_http() { # url, name, log
  local code
  for _ in $(seq 1 600); do
    code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 60 "$1" || true)
    case "$code" in 000|502|503|504) sleep 0.2 ;; *) return 0 ;; esac
  done
  echo "$2 does not answer at $1; see $3" >&2; tail -n 30 "$3" >&2; return 1
}

stop_site() { # name
  local f
  for f in "$RUN/$1/nginx.pid" "$RUN/$1/fastcgi.pid"; do
    if [ -f "$f" ]; then
      kill "$(cat "$f")" 2>/dev/null || true
      for _ in $(seq 1 50); do kill -0 "$(cat "$f")" 2>/dev/null || break; sleep 0.1; done
      rm -f "$f"
    fi
  done
}

start_site() { # name
  local name=$1 dir=$RUN/$1 apps="" locations="" path sdir proj rootdir="" s out
  site "$name" || { echo "no such site: $name" >&2; return 1; }
  locations=$SERVER
  mkdir -p "$dir"
  while read -r path sdir proj; do
    [ -n "$path" ] || continue
    out=$(dotnet build "$ROOT/$proj" -nologo -v q 2>&1) || { echo "$out" >&2; return 1; }
    if [ "${path#+}" != "$path" ]; then
      ln -sfn "$ROOT/$sdir" "$rootdir${path#+}"
      cp "$ROOT/$(dirname "$proj")"/bin/Debug/net48/*.dll "$rootdir/bin/"
      continue
    fi
    mkdir -p "$ROOT/$sdir/bin"
    cp "$ROOT/$(dirname "$proj")"/bin/Debug/net48/*.dll "$ROOT/$sdir/bin/"
    apps="$apps${apps:+,}$path:$ROOT/$sdir"
    if [ "$path" = / ]; then
      rootdir="$ROOT/$sdir"
    else
      locations="$locations    location ^~ $path/ { alias $ROOT/$sdir/; include $dir/fastcgi.inc; }\n"
    fi
  done <<<"$APPS"
  while read -r path sdir; do
    [ -n "$path" ] || continue
    mkdir -p "$RUN/$sdir"
    locations="$locations    location ^~ $path/ { alias $RUN/$sdir/; }\n"
  done <<<"$ALIASES"
  stop_site "$name"
  if curl -s -o /dev/null --max-time 2 "http://127.0.0.1:$PORT/"; then
    echo "port $PORT is held by a process that scripts/start.sh did not start here" >&2; return 1
  fi
  [ "$DB" = 1 ] && bash "$ROOT/scripts/db.sh"
  for s in $STANDINS; do start_standin "$s"; done
  ln -sfn "$RUN" /tmp/program-run
  mkdir -p "$RUN/mail/$name" "$dir/nginx"
  { [ -n "$INDEX" ] && printf '      fastcgi_index %s;\n' "$INDEX"
    printf '      fastcgi_pass 127.0.0.1:%s;\n      include /etc/nginx/fastcgi_params;\n      fastcgi_param SCRIPT_FILENAME $document_root$fastcgi_script_name;\n      fastcgi_param PATH_INFO "";\n' \
    "$FCGI"; } >"$dir/fastcgi.inc"
  sed -e "s|@RUN@|$dir|g" -e "s|@PORT@|$PORT|g" -e "s|@ROOTDIR@|$rootdir|g" -e "s|@INDEX@|${INDEX:-index.html}|g" \
    -e "s|@LOCATIONS@|$locations|" "$ROOT/scripts/nginx.conf.in" >"$dir/nginx.conf"
  daemon "$dir/fastcgi" fastcgi-mono-server4 --applications="$apps" --socket="tcp:127.0.0.1:$FCGI" --loglevels=Standard --printlog
  daemon "$dir/nginx" nginx -c "$dir/nginx.conf" -p "$dir/nginx"
  wait_http "http://127.0.0.1:$PORT/" "$name" "$dir/fastcgi.log"
  for s in fastcgi nginx; do
    kill -0 "$(cat "$dir/$s.pid")" 2>/dev/null || { echo "$s of $name stopped; see $dir/$s.log" >&2; tail -n 20 "$dir/$s.log" >&2; return 1; }
  done
  echo "$name: http://127.0.0.1:$PORT/"
}

[ $# -eq 1 ] || { echo "usage: $0 SITE|all   (SITE: $SITES)" >&2; exit 2; }
if [ "$1" = all ]; then
  for s in $SITES; do start_site "$s"; done
elif [ "$1" = b2b ]; then
  start_site b2b; start_site minisites   # the b2b address hands the mini-sites' paths to it
else
  start_site "$1"
fi
