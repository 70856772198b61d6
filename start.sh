#!/usr/bin/env bash
# Builds, starts the SQL Server stand-in on 127.0.0.1:5432 (unless a server listens there already)
# and then the program under Mono (under xvfb-run -a where there is no display).
set -u
cd "$(dirname "$0")"
dotnet build IxreZa.slnx -nologo -v q || exit 1
data="${IXREZA_SQL_DATA:-$HOME/.ixreza-sql}"
mkdir -p "$data"
if ! (exec 3<>/dev/tcp/127.0.0.1/5432) 2>/dev/null; then
  dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll 127.0.0.1 5432 "$data" > "$data/server.log" 2>&1 &
  server=$!
  trap 'kill $server 2>/dev/null' EXIT
  for _ in $(seq 1 100); do
    (exec 3<>/dev/tcp/127.0.0.1/5432) 2>/dev/null && break
    sleep 0.2
  done
fi
# The program starts in its own folder, where it finds the files that ship with it.
cd src/bin/Debug/net48 && MONO_IOMAP=all mono IxreZa.exe
