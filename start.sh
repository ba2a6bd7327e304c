#!/usr/bin/env bash
# Builds the site and serves it on 127.0.0.1: MariaDB with the schema, mono-fastcgi-server4 and nginx (Debian).
# Settings (environment): PORT (web, 8080), DB_PORT (3307), FCGI_PORT (9000), DB_NAME (ProjectManagement),
# SITE (the web root to serve, GUI/src), RUN (state folder, .run). "start.sh stop" stops what it started.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080} DB_PORT=${DB_PORT:-3307} FCGI_PORT=${FCGI_PORT:-9000} DB_NAME=${DB_NAME:-ProjectManagement}
SITE=$(realpath "${SITE:-GUI/src}") RUN=$(realpath -m "${RUN:-.run}")
mkdir -p "$RUN"

# stops the processes named in the given pid files and waits until they are gone
kill_wait() {
  for f in "$@"; do
    [ -f "$RUN/$f.pid" ] || continue
    pid=$(cat "$RUN/$f.pid"); kill "$pid" 2>/dev/null || true
    for i in $(seq 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    rm -f "$RUN/$f.pid"
  done
  return 0
}
stop() { kill_wait nginx fcgi mysql; }
if [ "${1:-}" = stop ]; then stop; exit 0; fi

[ "${SKIP_BUILD:-}" = 1 ] || dotnet build GUI/GUI.csproj -nologo -v q

# MariaDB, a private instance; the old-mode flags keep MySql.Data 6.9 working with MariaDB 10.10+
sql() { mysql --protocol=socket -S "$RUN/mysql.sock" -uroot "$@"; }
if ! [ -S "$RUN/mysql.sock" ] || ! sql -e "select 1" >/dev/null 2>&1; then
  [ -d "$RUN/mysql" ] || mariadb-install-db --user=root --datadir="$RUN/mysql" --lower-case-table-names=1 --auth-root-authentication-method=socket >/dev/null
  mariadbd --user=root --datadir="$RUN/mysql" --socket="$RUN/mysql.sock" --port="$DB_PORT" --bind-address=127.0.0.1 \
    --pid-file="$RUN/mysql.pid" --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS --lower-case-table-names=1 \
    --log-error="$RUN/mysql.err" >/dev/null 2>&1 &
  for i in $(seq 60); do sql -e "select 1" >/dev/null 2>&1 && break; sleep 1; done
fi
if ! sql -e "use \`$DB_NAME\`" 2>/dev/null; then
  sql -e "create database \`$DB_NAME\` character set utf8mb4"
  sql "$DB_NAME" < ProjectManagement.Model/sql/schema.sql
fi
sql -e "create user if not exists 'pm'@'127.0.0.1' identified with mysql_native_password using password('pm');
        grant all on \`$DB_NAME\`.* to 'pm'@'127.0.0.1'"

# the site: FastCGI server for ASP.NET, nginx in front of it
kill_wait nginx fcgi
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI_PORT" > "$RUN/fcgi.log" 2>&1 &
echo $! > "$RUN/fcgi.pid"
mkdir -p "$RUN/nginx"
cat > "$RUN/nginx.conf" <<CONF
daemon off; pid $RUN/nginx/nginx.pid; error_log $RUN/nginx/error.log;
events {}
http {
  access_log off; client_max_body_size 50m; include /etc/nginx/mime.types;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  server {
    listen 127.0.0.1:$PORT; root $SITE;
    location ~* ^/(bin|obj|App_Data|App_GlobalResources)/ { return 404; }
    location ~* \.(js|css|map|png|jpe?g|gif|ico|svg|woff2?|ttf|eot)\$ { try_files \$uri =404; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 600;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf" > "$RUN/nginx.out" 2>&1 &
echo $! > "$RUN/nginx.pid"
# the first request compiles the pages: wait until the FastCGI server answers (nginx gives 502 until then)
for i in $(seq 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' -m 300 "http://127.0.0.1:$PORT/Login.aspx" || true)
  [ "$code" != 000 ] && [ "$code" != 502 ] && break; sleep 1
done
echo "serving http://127.0.0.1:$PORT/"
