#!/usr/bin/env bash
# ./run.sh start: installs what is missing from Debian, starts MariaDB with the schema, builds the
# site and serves it on http://127.0.0.1:8080 (nginx, fastcgi-mono-server4, SMTP sink on 2525).
# ./run.sh test: the same, then the tests. Logs and the mail the sink got: /tmp/lorvivik/.
set -e
cd "$(dirname "$0")"
packages="mono-complete mono-fastcgi-server4 nginx-light mariadb-server libgdiplus python3-aiosmtpd curl"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi
mkdir -p /tmp/lorvivik
if ! mysqladmin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mysqld_safe >/tmp/lorvivik/mariadb.log 2>&1 &)
    for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < src/App_Data/schema.sql
dotnet build src -nologo -v q
pgrep -f "aiosmtpd -n -l 127.0.0.1:2525" >/dev/null ||
    (/usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >>/tmp/lorvivik/mail.log 2>&1 &)
pkill -f fastcgi-mono-server4 || true
while pgrep -f fastcgi-mono-server4 >/dev/null; do sleep 0.5; done
rm -f /tmp/lorvivik/fastcgi.sock
(umask 000; fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=unix:/tmp/lorvivik/fastcgi.sock >/tmp/lorvivik/site.log 2>&1 &)
nginx -p "$PWD/" -c nginx.conf -s stop 2>/dev/null || true
sleep 1
nginx -p "$PWD/" -c nginx.conf
for i in $(seq 90); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/)" = 200 ] && break
    [ "$i" = 90 ] && { tail -20 /tmp/lorvivik/site.log; exit 1; }
    sleep 2
done
echo "site: http://127.0.0.1:8080 (sign-in: admin / Yonetim.2026)"
if [ "$1" = test ]; then
    dotnet test tests -nologo
fi
