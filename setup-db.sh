#!/bin/sh
# Sets up the game's database on this machine: installs MariaDB from Debian's packages where it is
# missing, starts it, lets root@localhost in with the empty password over TCP (as the connection
# string in src/StreamingAssets/database.txt asks), and loads src/fruit_slice.sql.
set -e
cd "$(dirname "$0")"
if ! command -v mariadbd >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
  service mariadb start
fi
mariadb -e "ALTER USER root@localhost IDENTIFIED VIA mysql_native_password USING PASSWORD('') OR unix_socket"
mariadb < src/fruit_slice.sql
