#!/usr/bin/env bash
# ./run.sh test  : installs what is missing, starts PostgreSQL with a fresh database, builds and runs the tests.
# ./run.sh start : the same set-up, then builds the service and serves it with Apache and mod_mono on 127.0.0.1:8080.
# Both start the mail receiver: the code's mail host resolves to 127.0.0.1, where each message is kept in $MAIL_DIR.
set -euo pipefail
cd "$(dirname "$0")"
SITE=/var/www/backend
MAIL_DIR=/var/mail/backend

setup() {
  if ! command -v mono >/dev/null || ! command -v pg_ctlcluster >/dev/null || ! [ -x /usr/bin/mod-mono-server4 ] || ! command -v curl >/dev/null || ! [ -d /usr/lib/python3/dist-packages/aiosmtpd ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete postgresql apache2 libapache2-mod-mono mono-apache-server4 curl python3-aiosmtpd
  fi
  grep -q ' mail.insurer.example$' /etc/hosts || echo '127.0.0.1 mail.insurer.example' >> /etc/hosts
  # aiosmtpd, with longer lines allowed: the service's HTML mails go out unwrapped.
  pgrep -f aiosmtpd >/dev/null || (setsid /usr/bin/python3 -c 'import aiosmtpd.main, aiosmtpd.smtp; aiosmtpd.smtp.SMTP.line_length_limit = 1 << 20; aiosmtpd.main.main()' \
    -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox "$MAIL_DIR" >/dev/null 2>&1 &)
  service postgresql start
  su postgres -c "psql -q -o /dev/null" <<'SQL'
SELECT pg_terminate_backend(pid) FROM pg_stat_activity WHERE datname = 'backend';
DROP DATABASE IF EXISTS backend;
SELECT 'CREATE ROLE backend LOGIN PASSWORD ''backend''' WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'backend')\gexec
CREATE DATABASE backend OWNER backend;
SQL
  PGPASSWORD=backend psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U backend -d backend -f db/schema.sql -f db/seed.sql
}

case "${1:-}" in
  test)
    setup
    dotnet test tests/Service.Tests
    ;;
  start)
    setup
    dotnet build src -c Release -o build
    rm -rf "$SITE" && mkdir -p "$SITE/bin"
    cp src/Service.svc src/Web.config "$SITE/" && cp build/*.dll "$SITE/bin/"
    cat > /etc/apache2/sites-available/backend.conf <<CONF
Listen 127.0.0.1:8080
<VirtualHost 127.0.0.1:8080>
  DocumentRoot $SITE
  MonoServerPath backend /usr/bin/mod-mono-server4
  MonoApplications backend "/:$SITE"
  <Location />
    MonoSetServerAlias backend
    SetHandler mono
  </Location>
</VirtualHost>
CONF
    a2dismod -q mod_mono_auto >/dev/null 2>&1 || true
    a2enmod -q mod_mono >/dev/null && a2ensite -q backend >/dev/null
    apache2ctl stop >/dev/null 2>&1 || true
    while pgrep -x apache2 >/dev/null || pgrep -f mod-mono-server >/dev/null; do sleep 0.5; done
    apache2ctl start
    echo "Service: http://127.0.0.1:8080/Service.svc"
    ;;
  *)
    echo "usage: $0 test|start" >&2
    exit 2
    ;;
esac
