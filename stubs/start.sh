#!/usr/bin/env bash
# Makes the SQL Server stand-in ready for the tests and the example: installs MariaDB when it is
# missing, starts it, creates database `backend` and the stand-in's MariaDB user, loads
# db/schema.sql afresh, then builds and starts stubs/SqlServer (a stand-in for SQL Server that
# hands each stored-procedure call to MariaDB) on 127.0.0.1:1433. A second run restarts the stand-in.
set -euo pipefail
cd "$(dirname "$0")/.."
RUN_DIR=/tmp/backend-standin
mkdir -p "$RUN_DIR"

if ! command -v mariadbd >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld
  chown mysql:mysql /run/mysqld
  nohup mysqld_safe >"$RUN_DIR/mariadb.log" 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin ping --silent >/dev/null 2>&1 && break
    sleep 1
  done
fi

mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS backend CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'backend'@'127.0.0.1' IDENTIFIED BY 'backend';
GRANT ALL ON backend.* TO 'backend'@'127.0.0.1';
SQL
mariadb backend < db/schema.sql

if [[ -f $RUN_DIR/standin.pid ]]; then
  kill "$(cat "$RUN_DIR/standin.pid")" 2>/dev/null || true
  rm -f "$RUN_DIR/standin.pid"
  sleep 1
fi
dotnet build stubs/SqlServer -c Release -o "$RUN_DIR/bin" --nologo -v quiet
nohup dotnet "$RUN_DIR/bin/SqlServer.dll" >"$RUN_DIR/standin.log" 2>&1 &
echo $! >"$RUN_DIR/standin.pid"
for _ in $(seq 60); do
  kill -0 "$(cat "$RUN_DIR/standin.pid")" 2>/dev/null || break
  if (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
    echo "SQL Server stand-in ready on 127.0.0.1:1433 (log: $RUN_DIR/standin.log)"
    exit 0
  fi
  sleep 1
done
echo "the stand-in did not answer on 127.0.0.1:1433; see $RUN_DIR/standin.log" >&2
exit 1
