#!/usr/bin/env bash
# ./run.sh start [file.sql ...]  builds the site and starts it on http://127.0.0.1:$PORT/ (default 8080)
#                                with its database in data/; each file.sql runs through the stand-in.
# ./run.sh test                  builds everything, starts it on fresh data, runs the tests, stops.
set -eu
cd "$(dirname "$0")"
top=$(pwd)
mode=${1:-start}
shift || true
PORT=${PORT:-8080}
if [ "$mode" = test ]; then data=$(mktemp -d); set -- tests/content.sql; else data=$top/data; fi
mkdir -p "$data/logs"

dotnet build -v q -nologo src/cms.csproj >/dev/null
dotnet build -v q -nologo -o "$top/stubs/sqlserver/bin" stubs/sqlserver/sqlserver.csproj >/dev/null

pids=()
stop() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop EXIT
trap 'exit 130' INT TERM

sqlfiles=()
for f in "$@"; do sqlfiles+=("$(realpath "$f")"); done
dotnet stubs/sqlserver/bin/sqlserver.dll 1433 "$data/cms.db" src/App_Data/schema.sql "${sqlfiles[@]}" >"$data/logs/sqlserver.log" 2>&1 &
pids+=($!)
# SMTP receiver: prints every message it gets into logs/mail.log
python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:25 >"$data/logs/mail.log" 2>&1 &
pids+=($!)
fastcgi-mono-server4 /applications=/:"$top/src/" /socket=tcp:127.0.0.1:9000 >"$data/logs/fastcgi.log" 2>&1 &
pids+=($!)
cat >"$data/nginx.conf" <<EOF
daemon off;
pid $data/nginx.pid;
error_log $data/logs/nginx-error.log;
events {}
http {
	access_log $data/logs/nginx-access.log;
	server {
		listen 127.0.0.1:$PORT;
		server_name localhost;
		location / {
			root $top/src;
			index default.aspx;
			fastcgi_index default.aspx;
			fastcgi_pass 127.0.0.1:9000;
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
		}
	}
}
EOF
nginx -p "$data" -c "$data/nginx.conf" &
pids+=($!)

for i in $(seq 120); do
	curl -sf -o /dev/null "http://127.0.0.1:$PORT/" && break
	sleep 1
done
echo "site: http://127.0.0.1:$PORT/  (logs in $data/logs)"

if [ "$mode" = test ]; then
	CMS_URL="http://127.0.0.1:$PORT/" CMS_MAIL="$data/logs/mail.log" dotnet test tests/cms.Tests.csproj
else
	wait
fi
