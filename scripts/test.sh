#!/usr/bin/env bash
# Builds the solution and runs every test under tests/ (net48, run under Mono by dotnet test).
# MariaDB must be running: scripts/db.sh starts it.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet test tests/Program.Tests.csproj --logger "console;verbosity=normal"
