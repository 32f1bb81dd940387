#!/bin/bash
# Starts MariaDB when it isn't running, then creates the database, its user and the schema.
# Can run twice. The user and password are the ones the config files name.
set -e
cd "$(dirname "$0")"
if ! mysqladmin ping --silent > /dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (setsid mysqld_safe > /dev/null 2>&1 &)
    for i in $(seq 60); do mysqladmin ping --silent > /dev/null 2>&1 && break; sleep 1; done
fi
mysql -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS calretor;
CREATE USER IF NOT EXISTS 'calretor'@'localhost' IDENTIFIED BY 'calretor';
CREATE USER IF NOT EXISTS 'calretor'@'127.0.0.1' IDENTIFIED BY 'calretor';
GRANT ALL ON calretor.* TO 'calretor'@'localhost';
GRANT ALL ON calretor.* TO 'calretor'@'127.0.0.1';
SQL
mysql -u root calretor < CalreTor.DAL/schema.sql
