#!/usr/bin/env bash
# Builds the stand-in for the Microsoft Access ODBC driver (accessodbc.c) and registers it in
# stubs/odbcinst.ini; run the tests and the example with ODBCSYSINI pointing at this folder.
set -euo pipefail
cd "$(dirname "$0")"
paquetes="unixodbc unixodbc-dev libsqliteodbc gcc"
if ! dpkg -s $paquetes > /dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $paquetes > /dev/null
fi
odbc=/usr/lib/$(gcc -print-multiarch)/odbc
gcc -shared -fPIC -O2 -Wall -o accessodbc.so accessodbc.c \
    -L"$odbc" -Wl,--no-as-needed -lsqlite3odbc -Wl,-rpath,"$odbc" -ldl
cat > odbcinst.ini <<INI
[Microsoft Access Driver (*.mdb)]
Description=Stand-in for the Access driver, handing on to the SQLite ODBC driver
Driver=$PWD/accessodbc.so
INI
