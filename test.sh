#!/bin/bash
# Builds every part and runs every test.
set -e
cd "$(dirname "$0")"
dotnet build BackEnd.slnx
dotnet test BackEnd.slnx --no-build
