#!/usr/bin/env bash
# The test command: serves a copy of src/ with the tests' database (schema.sql and tests/data.sql)
# and uploads through start.sh, runs the tests against it, and stops the site.
set -e
cd "$(dirname "$0")/.."
web=$(mktemp -d)
cp -r src/. tests/uploads "$web/"
rm -f "$web/App_Data/catalogue.db"
cat src/App_Data/schema.sql tests/data.sql | sqlite3 "$web/App_Data/catalogue.db"
trap 'bash start.sh stop; rm -rf "$web"' EXIT
bash start.sh "$web"
dotnet test tests
