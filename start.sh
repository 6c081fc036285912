#!/usr/bin/env bash
# Starts the site on http://localhost:$PORT/ (default 8080): nginx in front, Mono's
# fastcgi-mono-server4 behind it, over the web root 007_AldaRa/web and its database folder
# (web/Database), plus the local stand-ins (stubs/standin, if present) and a mail catcher.
#   ./start.sh          build if needed, start, print the URL and the pids
#   ./start.sh stop     stop what ./start.sh started on this PORT
# Environment: PORT (8080), SMTP_PORT (2525), ALDARA_WEB (web root), ALDARA_RUN (run folder,
# default $TMPDIR/aldara-$PORT), ALDARA_NOBUILD=1 (skip the build).
set -uo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
WEB=${ALDARA_WEB:-$ROOT/007_AldaRa/web}
PORT=${PORT:-8080}
SMTP_PORT=${SMTP_PORT:-2525}
RUN=${ALDARA_RUN:-${TMPDIR:-/tmp}/aldara-$PORT}
PY=/usr/bin/python3; [ -x "$PY" ] || PY=python3

stop() {
  [ -f "$RUN/pids" ] || return 0
  for p in $(cat "$RUN/pids"); do kill "$p" 2>/dev/null; done
  rm -f "$RUN/pids"
  echo "stopped"
}
free_port() { "$PY" -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1",0)); print(s.getsockname()[1])'; }
wait_port() { for _ in $(seq 1 100); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.1; done; return 1; }

if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop >/dev/null
mkdir -p "$RUN/tmp" "$RUN/mail/tmp" "$RUN/mail/new" "$RUN/mail/cur" "$RUN/standin" "$WEB/Database"

# Build if the site's assembly is missing or older than a source file (code or the embedded schema).
if [ "${ALDARA_NOBUILD:-}" != 1 ]; then
  if [ ! -f "$WEB/bin/AldaRa.dll" ] || [ -n "$(find "$ROOT" \( -name '*.cs' -o -name '*.sql' \) -newer "$WEB/bin/AldaRa.dll" -not -path '*/obj/*' -not -path '*/tests/*' | head -1)" ]; then
    echo "building…"
    dotnet build "$ROOT/007_AldaRa/AldaRa.csproj" -nologo -v q >"$RUN/build.log" 2>&1 \
      || echo "WARNING: the build failed (see $RUN/build.log); serving what web/bin holds"
  fi
fi

: >"$RUN/pids"

# Local stand-ins for the outside hosts the code calls; OutsideHostMap sends those calls there.
HOSTMAP=""
if [ -f "$ROOT/stubs/standin/standin.py" ]; then
  SPORT=$(free_port)
  "$PY" "$ROOT/stubs/standin/standin.py" "$SPORT" "$RUN/standin" >"$RUN/standin.log" 2>&1 &
  echo "$!" >>"$RUN/pids"; STANDIN_PID=$!
  # Every outside host the stand-in answers (the hosts of its ROUTES table) is sent to it.
  HOSTMAP=$("$PY" -B -c "import sys; sys.path.insert(0, sys.argv[1]); import standin
print(';'.join(sorted('%s=127.0.0.1:%s' % (h, sys.argv[2]) for h in {h for h, _ in standin.ROUTES} if '.' in h)))" \
    "$ROOT/stubs/standin" "$SPORT")
fi
cat >"$WEB/Database/Local.config" <<EOF
<appSettings>
  <add key="OutsideHostMap" value="$HOSTMAP" />
</appSettings>
EOF

# Mail catcher: each message lands in $RUN/mail (maildir).
"$PY" -m aiosmtpd -n -l "127.0.0.1:$SMTP_PORT" -c aiosmtpd.handlers.Mailbox "$RUN/mail" >"$RUN/smtp.log" 2>&1 &
echo "$!" >>"$RUN/pids"; SMTP_PID=$!

FPORT=$(free_port)
TMPDIR="$RUN/tmp" MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:"$FPORT" >"$RUN/mono.log" 2>&1 &
echo "$!" >>"$RUN/pids"; MONO_PID=$!

cat >"$RUN/nginx.conf" <<EOF
$( [ "$(id -u)" = 0 ] && echo "user root;" )
worker_processes 1;
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log $RUN/access.log;
  client_body_temp_path $RUN/client_body; proxy_temp_path $RUN/proxy; fastcgi_temp_path $RUN/fastcgi;
  uwsgi_temp_path $RUN/uwsgi; scgi_temp_path $RUN/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$PORT;
    root $WEB;
    index default.aspx;
    charset utf-8;
    location ~* ^/(bin|Database)/ { deny all; }
    location ~* \.config$ { deny all; }
    # The rich-text editor's files are served from its stand-in (stubs/ueditor).
    location ~ ^/admin/(ueditor\.config(-small)?|ueditor\.all\.min|lang/zh-cn/zh-cn)\.js\$ { root $ROOT/stubs/ueditor; try_files /ueditor.js =404; }
    location ~ \.(aspx|asmx|ashx|axd)(/|\$) {
      include /etc/nginx/fastcgi_params;
      fastcgi_split_path_info ^(.+?\.(?:aspx|asmx|ashx|axd))(/.*)?\$;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO \$fastcgi_path_info;
      fastcgi_pass 127.0.0.1:$FPORT;
    }
  }
}
EOF
nginx -c "$RUN/nginx.conf" -p "$RUN" >"$RUN/nginx.log" 2>&1 &
echo "$!" >>"$RUN/pids"; NGINX_PID=$!

if ! wait_port "$PORT" || ! wait_port "$FPORT"; then
  echo "the site did not start; logs in $RUN" >&2
  stop >/dev/null; exit 1
fi
echo "AldaRa is running at http://localhost:$PORT/ (admin: http://localhost:$PORT/admin/)"
echo "pids: nginx $NGINX_PID, fastcgi-mono-server4 $MONO_PID, mail catcher $SMTP_PID (127.0.0.1:$SMTP_PORT, mail in $RUN/mail)${STANDIN_PID:+, stand-in $STANDIN_PID}"
echo "logs and config: $RUN"
echo "stop: PORT=$PORT ./start.sh stop   (or: kill $(paste -sd' ' "$RUN/pids"))"
