#!/bin/bash
# Serves the site: serve.sh [site-root] [port] (defaults src/wwwroot beside this script, 8080).
# fastcgi-mono-server4 on a free loopback port behind nginx on 127.0.0.1:<port>; Ctrl-C stops both.
set -eu
root=$(realpath "${1:-$(dirname "$0")/src/wwwroot}")
port=${2:-8080}
fport=$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
tmp=$(mktemp -d) pids=
trap 'kill $pids 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit 0' INT TERM
cat > "$tmp/nginx.conf" <<EOF
daemon off;
pid $tmp/nginx.pid;
error_log stderr;
$([ "$(id -u)" = 0 ] && echo "user root;")
events { }
http {
    access_log off;
    client_body_temp_path $tmp/body; fastcgi_temp_path $tmp/fastcgi;
    proxy_temp_path $tmp/proxy; scgi_temp_path $tmp/scgi; uwsgi_temp_path $tmp/uwsgi;
    client_max_body_size 8m;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fport;
        }
    }
}
EOF
fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$fport & pids=$!
nginx -p "$tmp" -c "$tmp/nginx.conf" & pids="$pids $!"
echo "serving $root on http://127.0.0.1:$port/"
wait -n
