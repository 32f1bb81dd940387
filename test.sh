#!/bin/bash
# Builds every part, starts the web site (start.sh, which also starts MariaDB with the schema
# loaded), runs every test once the site answers, then stops the site.
set -e
cd "$(dirname "$0")"
dotnet build BackEnd.slnx
setsid bash start.sh > "${TMPDIR:-/tmp}/backend-site.log" 2>&1 &
SITE=$!
trap 'kill -- -$SITE 2>/dev/null' EXIT
for i in $(seq 120); do curl -sf -o /dev/null "http://127.0.0.1:${BACKEND_PORT:-8080}/index.aspx" && break; sleep 1; done
dotnet test BackEnd.slnx --no-build
