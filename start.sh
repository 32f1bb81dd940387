#!/bin/bash
# Builds, starts MariaDB (db.sh), then serves the web site on 127.0.0.1:$BACKEND_PORT (default 8080)
# through nginx and fastcgi-mono-server4, in the foreground until stopped.
set -e
cd "$(dirname "$0")"
PORT=${BACKEND_PORT:-8080}
FASTCGI_PORT=${BACKEND_FASTCGI_PORT:-9000}
ROOT=$PWD/CalreTor.Web.CMS
dotnet build CalreTor.Web.CMS/CalreTor.Web.CMS.csproj
bash db.sh
CONF=$(mktemp -d)
cat > "$CONF/nginx.conf" <<NGINX
pid $CONF/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT;
        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
NGINX
fastcgi-mono-server4 /socket=tcp:127.0.0.1:$FASTCGI_PORT /applications=/:$ROOT &
trap 'kill $! 2>/dev/null' EXIT
echo "Serving on http://127.0.0.1:$PORT/index.aspx"
nginx -c "$CONF/nginx.conf" -g 'daemon off;'
