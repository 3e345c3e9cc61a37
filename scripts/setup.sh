#!/usr/bin/env bash
# Sourced by test.sh and start.sh: installs the Debian packages that are missing, starts
# PostgreSQL on 127.0.0.1:5433 (and Xvfb where there is no display), builds the winspool
# stand-in, and offers make_db to build a database from db/.
set -e
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
PGPORT=5433
PGDIR=/var/tmp/restaurant-pg
export MONO_IOMAP=all

need=""
for p in mono-devel libgdiplus xvfb xauth postgresql gcc fonts-dejavu-core cups printer-driver-cups-pdf poppler-utils; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
dpkg -s python3-aiosmtpd >/dev/null 2>&1 || need="$need python3-aiosmtpd"   # SMTP stand-in
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

PGBIN=$(ls -d /usr/lib/postgresql/*/bin | tail -1)
if ! "$PGBIN/pg_isready" -q -h 127.0.0.1 -p $PGPORT; then
  if [ ! -f $PGDIR/PG_VERSION ]; then
    mkdir -p $PGDIR && chown postgres $PGDIR
    su postgres -c "$PGBIN/initdb -D $PGDIR -A trust" >/dev/null
  fi
  su postgres -c "$PGBIN/pg_ctl -D $PGDIR -o '-p $PGPORT -k /tmp -c listen_addresses=127.0.0.1' -l $PGDIR/log -w start" >/dev/null
fi
psql -q -h 127.0.0.1 -p $PGPORT -U postgres -tc "select 1 from pg_roles where rolname='pos'" | grep -q 1 ||
  psql -q -h 127.0.0.1 -p $PGPORT -U postgres -c "create role pos login superuser password 'pos'"

# The SMTP stand-in (stubs/smtp) on 127.0.0.1:2525 with STARTTLS: its self-signed certificate is
# made here and trusted by Mono (cert-sync); the mail is kept in $SMTPDIR/mail. The server's
# backup (SQLDBBACKUP) writes into the Backup folder of the program's ServerPath.
SMTPDIR=/var/tmp/restaurant-smtp
if [ ! -f $SMTPDIR/smtp.crt ]; then
  mkdir -p $SMTPDIR
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" -addext "subjectAltName=IP:127.0.0.1" \
    -keyout $SMTPDIR/smtp.key -out $SMTPDIR/smtp.crt 2>/dev/null
  cert-sync --quiet --user $SMTPDIR/smtp.crt
fi
pgrep -f stubs/smtp/smtpd.py >/dev/null ||
  (/usr/bin/python3 "$ROOT/stubs/smtp/smtpd.py" 127.0.0.1 2525 $SMTPDIR/mail $SMTPDIR/smtp.crt $SMTPDIR/smtp.key >$SMTPDIR/log 2>&1 &)
mkdir -p /var/tmp/restaurant-server/Backup && chown postgres /var/tmp/restaurant-server/Backup

# make_db NAME: the database NAME from the stand-in's compatibility SQL, db/schema.sql and db/sample.sql.
make_db() {
  psql -q -h 127.0.0.1 -p $PGPORT -U postgres -c "drop database if exists $1 with (force)" -c "create database $1 owner pos"
  psql -q -h 127.0.0.1 -p $PGPORT -U pos -d "$1" -v ON_ERROR_STOP=1 \
    -f "$ROOT/stubs/SqlClient/compat.sql" -f "$ROOT/db/schema.sql" -f "$ROOT/db/sample.sql" >/dev/null
}

# Printers for PrintDocument: CUPS, with a cups-pdf queue (PDF in ~/PDF) for each printer name
# of POS_Printer in database $1, the machine's bill printer the default.
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
make_queues() {
  for q in $(psql -h 127.0.0.1 -p $PGPORT -U pos -d "$1" -Atc "select distinct printer from pos_printer"); do
    lpstat -p "$q" >/dev/null 2>&1 || lpadmin -p "$q" -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd 2>/dev/null
  done
  # The default printer is the machine's bill printer: the 'B' row of App.config's MachineName.
  local m=$(sed -n 's/.*"MachineName" value="\([^"]*\)".*/\1/p' "$ROOT/src/App.config")
  lpadmin -d "$(psql -h 127.0.0.1 -p $PGPORT -U pos -d "$1" -Atc "select printer from pos_printer where flag='B' and machinename='$m'")"
}

if [ -z "$DISPLAY" ]; then
  export DISPLAY=:99
  pgrep -f "Xvfb :99" >/dev/null || (Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &)
  sleep 1
fi
