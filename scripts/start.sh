#!/usr/bin/env bash
# Starts the program against the database "restaurant" (built from db/ the first time).
source "$(dirname "$0")/setup.sh"
psql -q -h 127.0.0.1 -p $PGPORT -U postgres -tc "select 1 from pg_database where datname='restaurant'" | grep -q 1 || make_db restaurant
make_queues restaurant
cd "$ROOT"
dotnet build src -nologo -v q -clp:ErrorsOnly
cd src/bin/Debug/net48 && exec mono Restaurant.exe
