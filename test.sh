#!/bin/bash
# Builds every part, starts MariaDB with the schema loaded (db.sh) and runs every test.
set -e
cd "$(dirname "$0")"
bash db.sh
dotnet build BackEnd.slnx
dotnet test BackEnd.slnx --no-build
