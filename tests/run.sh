#!/usr/bin/env bash
# Builds Program.sln and runs every test project in it, one after another.
set -u
cd "$(dirname "$0")/.."
dotnet build Program.sln -nologo -v q || exit 1
if ! grep -q '\.Tests\.csproj' Program.sln; then
  echo "no test project yet"
  exit 0
fi
# The plugin host end-to-end tests start their own stand-in Front on the fixed IPC port, so they run first, alone.
dotnet test tests/Brarovo.Front.Api.Host.Tests/Brarovo.Front.Api.Host.Tests.csproj --no-build -nologo --filter "TestCategory=StartsOwnFront"
rc=$?
# The stand-in Front serves the other tests that need a Front; it runs in the background and is stopped by its PID.
front_log=$(mktemp)
mono stubs/Brarovo.Front.StandIn/bin/Debug/net48/Brarovo.Front.StandIn.exe </dev/null >"$front_log" 2>&1 &
front_pid=$!
for _ in $(seq 100); do grep -q "^Ready:" "$front_log" && break; sleep 0.3; done
cat "$front_log"
dotnet test Program.sln --no-build -m:1 -nologo --filter "TestCategory!=StartsOwnFront" || rc=1
kill "$front_pid" 2>/dev/null
wait "$front_pid" 2>/dev/null
rm -f "$front_log"
exit $rc
