#!/usr/bin/env bash
# Builds Program.sln and runs every test project in it, one after another.
set -u
cd "$(dirname "$0")/.."
dotnet build Program.sln -nologo -v q || exit 1
if ! grep -q '\.Tests\.csproj' Program.sln; then
  echo "no test project yet"
  exit 0
fi
# 001 (namespace Brarovo.Front.Api.FiscalPrecheque) is left out until the stand-in Front serves its operations.
dotnet test Program.sln --no-build -m:1 -nologo --filter "FullyQualifiedName!~Brarovo.Front.Api.FiscalPrecheque."
