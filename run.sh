#!/usr/bin/env bash
# WebPay's start script: ./run.sh build | start | stop | test
#   start: MariaDB (data in var/db, schema loaded on first start), the gateway stand-in,
#          fastcgi-mono-server4 and nginx serving site/ on http://127.0.0.1:8080/
#   stop:  ends exactly what start started, by their pid files
#   test:  build, start, run the tests, stop; exits non-zero when a test fails
#   check [xunit options]: build, then run the tests against the running site (e.g. -class WebPay.Tests.HomePageTests)
set -u
ROOT=$(cd "$(dirname "$0")" && pwd)
VAR=$ROOT/var
SITE=$ROOT/site
DB_PORT=3307
FCGI_PORT=9000
WEB_PORT=8080
GATEWAY_PORT=9901
GATEWAY_PASSWORD=gatewaypass
NUGET=${NUGET_PACKAGES:-$HOME/.nuget/packages}
MYSQL="mariadb --no-defaults -uroot -S $VAR/run/mysqld.sock"

build() {
  # one build at a time: the site folder is shared
  exec 9>"/tmp/webpay-build.lock"; flock 9
  dotnet build "$ROOT/src/WebPay.csproj" -nologo -v q -clp:ErrorsOnly || return 1
  [ ! -f "$ROOT/stubs/GameGateway/GameGateway.csproj" ] || dotnet build "$ROOT/stubs/GameGateway/GameGateway.csproj" -nologo -v q -clp:ErrorsOnly || return 1
  flock -u 9
}

running() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

start_db() {
  mkdir -p "$VAR/run" "$VAR/log"
  local first=0
  if [ ! -d "$VAR/db/mysql" ]; then
    first=1
    mariadb-install-db --no-defaults --user=root --datadir="$VAR/db" --auth-root-authentication-method=socket >"$VAR/log/install-db.log" 2>&1 || { cat "$VAR/log/install-db.log"; return 1; }
  fi
  running "$VAR/run/mysqld.pid" || {
    mariadbd --no-defaults --user=root --datadir="$VAR/db" --socket="$VAR/run/mysqld.sock" \
      --pid-file="$VAR/run/mysqld.pid" --bind-address=127.0.0.1 --port=$DB_PORT \
      --sql-mode=MSSQL,NO_BACKSLASH_ESCAPES --lower-case-table-names=1 \
      --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
      --log-error="$VAR/log/mariadb.log" >/dev/null 2>&1 &
    for i in $(seq 1 60); do $MYSQL -e "select 1" >/dev/null 2>&1 && break; sleep 0.5; done
  }
  if [ $first = 1 ]; then
    $MYSQL -e "CREATE DATABASE webpay CHARACTER SET utf8mb4; CREATE USER 'webpay'@'127.0.0.1' IDENTIFIED BY 'webpay'; GRANT ALL ON webpay.* TO 'webpay'@'127.0.0.1';" || return 1
    $MYSQL --default-character-set=utf8mb4 webpay < "$ROOT/db/schema.sql" || { rm -rf "$VAR/db"; return 1; }
  fi
}

start() {
  [ -f "$SITE/bin/WebPay.dll" ] || build || return 1
  start_db || return 1
  [ ! -f "$ROOT/stubs/GameGateway/bin/GameGateway.exe" ] || running "$VAR/run/gateway.pid" || {
    mono "$ROOT/stubs/GameGateway/bin/GameGateway.exe" 127.0.0.1 $GATEWAY_PORT $GATEWAY_PASSWORD "$VAR/log/gateway.log" >>"$VAR/log/gateway.out" 2>&1 &
    echo $! > "$VAR/run/gateway.pid"
  }
  running "$VAR/run/fastcgi.pid" || {
    fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT \
      /logfile="$VAR/log/fastcgi.log" /loglevels=Standard >>"$VAR/log/fastcgi.out" 2>&1 &
    echo $! > "$VAR/run/fastcgi.pid"
  }
  mkdir -p "$VAR/nginx"
  cat > "$VAR/nginx/nginx.conf" <<NGINX
worker_processes 1;
pid $VAR/run/nginx.pid;
error_log $VAR/log/nginx-error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log $VAR/log/nginx-access.log;
  client_body_temp_path $VAR/nginx/body;
  fastcgi_temp_path $VAR/nginx/fastcgi;
  proxy_temp_path $VAR/nginx/proxy;
  uwsgi_temp_path $VAR/nginx/uwsgi;
  scgi_temp_path $VAR/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$WEB_PORT;
    root $SITE;
    location ^~ /template/ { alias $SITE/Template/; }
    location ^~ /logo/ { alias $SITE/Logo/; }
    location ^~ /Module/bootstrap/ { alias /usr/share/javascript/bootstrap/; }
    location ^~ /Module/jQuery/ { alias /usr/share/javascript/jquery/; }
    location / {
      index Default.aspx;
      fastcgi_index Default.aspx;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
NGINX
  running "$VAR/run/nginx.pid" || nginx -c "$VAR/nginx/nginx.conf" -p "$VAR/nginx" || return 1
  for i in $(seq 1 120); do
    curl -fs -o /dev/null "http://127.0.0.1:$WEB_PORT/Default.aspx" && { echo "started: http://127.0.0.1:$WEB_PORT/"; return 0; }
    sleep 1
  done
  echo "the site did not answer; see $VAR/log" >&2
  return 1
}

stop() {
  for p in nginx fastcgi gateway mysqld; do
    f="$VAR/run/$p.pid"
    if running "$f"; then
      pid=$(cat "$f")
      kill "$pid"
      for i in $(seq 1 30); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    fi
    rm -f "$f"
  done
}

run_tests() {
  dotnet build "$ROOT/tests/WebPay.Tests/WebPay.Tests.csproj" -nologo -v q -clp:ErrorsOnly || return 1
  local out
  out=$(mktemp)
  mono "$NUGET/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    "$ROOT/tests/WebPay.Tests/bin/WebPay.Tests.dll" -noshadow -parallel none "$@" 2>&1 | tee "$out"
  local total failed errors
  total=$(grep -oE 'Total: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+')
  failed=$(grep -oE 'Failed: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+')
  errors=$(grep -oE 'Errors: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+')
  total=${total:-0}; failed=$(( ${failed:-1} + ${errors:-0} ))
  echo "$(( total - ${failed} < 0 ? 0 : total - failed )) passed, $failed failed"
  rm -f "$out"
  [ "$total" -gt 0 ] && [ "$failed" -eq 0 ]
}

case "${1:-}" in
  build) build ;;
  start) start ;;
  stop) stop ;;
  check) shift; build && run_tests "$@" ;;
  test)
    build || exit 1
    start || { stop; exit 1; }
    run_tests; rc=$?
    stop
    exit $rc ;;
  *) echo "usage: $0 build|start|stop|test" >&2; exit 2 ;;
esac
