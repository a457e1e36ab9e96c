#!/usr/bin/env bash
# Starts WebPedidos: the SQL Server stand-in on 127.0.0.1:1433 (a fresh database: schema + ERP sample rows),
# the SMTP server (Debian's aiosmtpd) on 127.0.0.1:2525 as Web_Email names it, printing each mail it receives or,
# with SMTP_MAILDIR set, keeping them in that Maildir, then fastcgi-mono-server4 behind nginx, serving src/WebPedidos
# on 127.0.0.1:$WEB_PORT.
# Ctrl-C (or SIGTERM) stops every server it started.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
root="$here/src/WebPedidos"
WEB_PORT=${WEB_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9001}
sqlserver="$here/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"
[ -f "$root/bin/WebPedidos.dll" ] && [ -f "$sqlserver" ] || { echo "build first: dotnet build WebPedidos.sln" >&2; exit 1; }

run=$(mktemp -d /tmp/webpedidos.XXXXXX)
chmod 755 "$run"   # nginx's workers (not root) keep large request bodies under it
pids=()
stop() { trap - INT TERM EXIT; kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null; rm -rf "$run"; }
trap stop INT TERM EXIT

mkdir -p "$run/tmp" "$run/nginx"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/nginx/body;
  fastcgi_temp_path $run/nginx/fastcgi;
  proxy_temp_path $run/nginx/proxy;
  uwsgi_temp_path $run/nginx/uwsgi;
  scgi_temp_path $run/nginx/scgi;
  client_max_body_size 20m;
  charset utf-8;
  server {
    listen 127.0.0.1:$WEB_PORT;
    root $root;
    location ~* ^/(bin|obj|App_Data|Anexos)(/|$) { deny all; }
    location / {
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF

dotnet "$sqlserver" --port 1433 --user webpedidos --password webpedidos \
  "$root/App_Data/WebPedidos.sql" "$here/stubs/SqlServer/ErpDados.sql" &
pids+=($!)
until (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null; do
  kill -0 "${pids[0]}" 2>/dev/null || exit 1
  sleep 0.2
done

if [ -n "${SMTP_MAILDIR:-}" ]; then
  /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$SMTP_MAILDIR" &
else
  /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 &
fi
pids+=($!)

TMPDIR="$run/tmp" fastcgi-mono-server4 --applications=/:"$root" --socket=tcp:127.0.0.1:$FASTCGI_PORT --printlog &
pids+=($!)
nginx -c "$run/nginx.conf" -p "$run/nginx" &
pids+=($!)
echo "WebPedidos: http://127.0.0.1:$WEB_PORT/Login.aspx"
wait -n
