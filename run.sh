#!/usr/bin/env bash
# Builds AKT3 and starts what it needs on this machine (MariaDB on 127.0.0.1:3307, the dictionary
# server's stand-in on 127.0.0.1:80 as portal.example, PostgreSQL on 127.0.0.1:5432 with the
# RejNetOffice stand-in database, the cloud service's stand-in on port 7020), then:
#   ./run.sh test     builds everything and runs all tests (under Xvfb when no display is set)
#   ./run.sh tool     starts the database maintenance tool
#   ./run.sh example [--license]   starts the example program (--license prints the licence and exits)
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
DATA=${AKT3_DATA:-/var/tmp/akt3}
NUGET=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')

start_mariadb() {
  mariadb-admin -h127.0.0.1 -P3307 -uroot ping >/dev/null 2>&1 && return 0
  mkdir -p "$DATA"
  if [ ! -d "$DATA/mariadb/mysql" ]; then
    mariadb-install-db --no-defaults --user=root --datadir="$DATA/mariadb" \
      --auth-root-authentication-method=normal --lower-case-table-names=1 >"$DATA/mariadb-install.log"
  fi
  mariadbd --no-defaults --user=root --datadir="$DATA/mariadb" --port=3307 --bind-address=127.0.0.1 --lower-case-table-names=1 --character-set-server=utf8mb4 \
    --socket="$DATA/mariadb.sock" --pid-file="$DATA/mariadb.pid" >"$DATA/mariadb.log" 2>&1 &
  for _ in $(seq 60); do
    mariadb -uroot -S "$DATA/mariadb.sock" -e "SELECT 1" >/dev/null 2>&1 && break
    sleep 1
  done
  mariadb -uroot -S "$DATA/mariadb.sock" -e "DELETE FROM mysql.global_priv WHERE User=''; FLUSH PRIVILEGES; CREATE DATABASE IF NOT EXISTS test;
    CREATE USER IF NOT EXISTS 'root'@'127.0.0.1' IDENTIFIED BY '';
    GRANT ALL PRIVILEGES ON *.* TO 'root'@'127.0.0.1' WITH GRANT OPTION;"
}

start_portal() {
  (exec 3<>/dev/tcp/127.0.0.1/80) 2>/dev/null && return 0
  mkdir -p "$DATA"
  python3 -m http.server 80 --bind 127.0.0.1 --directory stubs/portal >"$DATA/portal.log" 2>&1 &
  for _ in $(seq 20); do (exec 3<>/dev/tcp/127.0.0.1/80) 2>/dev/null && return 0; sleep 0.5; done
}

start_postgres() {
  if ! pg_isready -q -h 127.0.0.1 -p 5432; then
    pg_ctlcluster 15 main start
    for _ in $(seq 30); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 1; done
  fi
  su postgres -c "psql -q -c \"ALTER USER postgres PASSWORD 'postgres'\""
  if ! su postgres -c "psql -lqt" | cut -d'|' -f1 | grep -qw RejNetOffice; then
    su postgres -c "createdb RejNetOffice"
    su postgres -c "psql -q -d RejNetOffice" <stubs/RejNetOffice/rejnetoffice.sql
  fi
}

# The cloud service's host names point at this machine; its stand-in (stubs/CloudService) runs on port 7020
# over HTTPS, with a certificate made here once, which Mono's HttpListener serves and this user's Mono trusts.
start_cloud() {
  local hosts="127.0.0.1 api.notarycloud.example test-api.notarycloud.example notarycloud.example test.notarycloud.example portal.example"
  grep -qxF "$hosts" /etc/hosts || echo "$hosts" >>/etc/hosts
  (exec 3<>/dev/tcp/127.0.0.1/7020) 2>/dev/null && return 0
  local cert=~/.config/.mono/httplistener/7020
  mkdir -p "$DATA" ~/.config/.mono/httplistener
  if [ ! -f $cert.cer ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=api.notarycloud.example" \
      -addext "subjectAltName=DNS:api.notarycloud.example,DNS:test-api.notarycloud.example" \
      -keyout "$DATA/cloud.key" -out "$DATA/cloud.pem" 2>/dev/null
    openssl x509 -in "$DATA/cloud.pem" -outform DER -out $cert.cer
    openssl rsa -in "$DATA/cloud.key" -outform PVK -pvk-none -out $cert.pvk 2>/dev/null
  fi
  openssl x509 -inform DER -in $cert.cer -out "$DATA/cloud.pem"
  cert-sync --quiet --user "$DATA/cloud.pem"
  mono stubs/CloudService/bin/Debug/net48/CloudService.exe --user demo@kancelaria.example --password demo \
    >"$DATA/cloud.log" 2>&1 &
  for _ in $(seq 30); do
    (exec 3<>/dev/tcp/127.0.0.1/7020) 2>/dev/null && return 0
    sleep 1
  done
}

build() {
  dotnet build AKT3.slnx -nologo -v q
}

gui() { if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a "$@"; fi; }

case "${1:-}" in
  test)
    start_mariadb
    start_portal
    start_postgres
    build
    start_cloud
    gui mono "$NUGET/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Debug/net48/AKT3.Tests.dll -parallel none
    ;;
  tool)
    start_mariadb
    start_portal
    start_postgres
    build
    start_cloud
    gui mono AKT3.Tool/bin/Debug/net48/AKT3.Tool.exe
    ;;
  example)
    start_mariadb
    build
    start_cloud
    gui mono examples/AKT3.Example/bin/Debug/net48/AKT3.Example.exe "${@:2}"
    ;;
  *)
    echo "usage: ./run.sh test|tool|example [--license]" >&2
    exit 2
    ;;
esac
