#!/usr/bin/env bash
# Installs MariaDB if it is missing, starts it on 127.0.0.1:3306, and creates the database and the user
# that SQLManagers' connection string names, with the schema loaded. Safe to run again.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! command -v mariadbd >/dev/null 2>&1 && ! command -v mysqld >/dev/null 2>&1; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mysqladmin ping --silent 2>/dev/null; then
	mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld 2>/dev/null || true
	[ -d /var/lib/mysql/mysql ] || mysql_install_db --user=mysql >/dev/null
	(mysqld_safe --bind-address=127.0.0.1 --port=3306 >/dev/null 2>&1 &)
	for i in $(seq 1 60); do mysqladmin ping --silent 2>/dev/null && break; sleep 1; done
fi
mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS game_db;
CREATE USER IF NOT EXISTS 'client_user'@'localhost' IDENTIFIED BY '<password>';
CREATE USER IF NOT EXISTS 'client_user'@'127.0.0.1' IDENTIFIED BY '<password>';
GRANT ALL PRIVILEGES ON game_db.* TO 'client_user'@'localhost';
GRANT ALL PRIVILEGES ON game_db.* TO 'client_user'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
mysql -uroot game_db < "$here/schema.sql"
echo "MariaDB ready on 127.0.0.1:3306 (database game_db)"
