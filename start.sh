#!/usr/bin/env bash
# Serves the site at http://localhost:8080/ : bash start.sh [web root, src by default]; bash start.sh stop
# Builds the SubSonic stand-in into src/Bin, makes the database from schema.sql when it is missing, and
# runs fastcgi-mono-server4 behind nginx, both on 127.0.0.1, until stopped.
set -e
cd "$(dirname "$0")"
run=/tmp/supplier-catalogue
mkdir -p $run
[ -f $run/mono.pid ] && kill "$(cat $run/mono.pid)" 2>/dev/null || true
[ -f $run/nginx.pid ] && kill "$(cat $run/nginx.pid)" 2>/dev/null || true
rm -f $run/*.pid
[ "$1" = stop ] && exit 0
web=$(realpath "${1:-src}")
dotnet build stubs/SubSonic -v q -nologo
[ "$web" = "$PWD/src" ] || { mkdir -p "$web/Bin"; cp src/Bin/SubSonic.dll "$web/Bin/"; }
[ -f "$web/App_Data/catalogue.db" ] || sqlite3 "$web/App_Data/catalogue.db" < src/App_Data/schema.sql
cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:8080;
    root $web;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nohup fastcgi-mono-server4 /applications=/:$web/ /socket=tcp:127.0.0.1:9000 > $run/mono.log 2>&1 &
echo $! > $run/mono.pid
nginx -c $run/nginx.conf
# The first request waits while ASP.NET compiles the pages.
for i in $(seq 120); do
  curl -sf -o /dev/null http://localhost:8080/_Suppliers/SupplierSearch.aspx && break
  sleep 1
done
echo "Serving $web at http://localhost:8080/_Suppliers/SupplierSearch.aspx (stop: bash start.sh stop)"
