#!/usr/bin/env bash
# Starts the program against the database "restaurant" and its second database "restaurant_local"
# (App.config's POSLocal, read by Tools > Import Trn Data), each built from db/ the first time.
source "$(dirname "$0")/setup.sh"
for db in restaurant restaurant_local; do
  psql -q -h 127.0.0.1 -p $PGPORT -U postgres -tc "select 1 from pg_database where datname='$db'" | grep -q 1 || make_db $db
done
make_queues restaurant
cd "$ROOT"
dotnet build src -nologo -v q -clp:ErrorsOnly
cd src/bin/Debug/net48 && exec mono Restaurant.exe
