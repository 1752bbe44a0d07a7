#!/usr/bin/env bash
# Stores the InnerProc server components in SYSENVMEDIACOMPONENTIMG, where Big2ServerComponentManager loads them:
# the one DLL FenlaVan.Component.Server.dll under MEDIAKINDCD 'Server', COMPONENTKINDID 'InnerProc' and each
# COMPONENTID (Queue, Reserve, DailyTx, Timer, Large). IMGHASH is Big2Utility.GetHash (upper-case hex SHA-256).
#   bash 030_FenlaVanComponentServer/store-components.sh [FenlaVan.Component.Server.dll]
# Without a path it builds the project and stores bin/Debug/net10.0/FenlaVan.Component.Server.dll.
# A running web host keeps the images it read: restart it after storing.
# Settings (environment): FENLAVAN_DB_HOST (127.0.0.1), FENLAVAN_DB_PORT (3307), FENLAVAN_DB_NAME (fenlavan),
# FENLAVAN_DB_USER (fenlavan), FENLAVAN_DB_PASSWORD (fenlavan)
set -eu
here=$(cd "$(dirname "$0")" && pwd)
dll=${1:-}
if [ -z "$dll" ]; then
  dotnet build "$here/FenlaVan.Component.Server.csproj" -nologo -v q >/dev/null
  dll=$here/bin/Debug/net10.0/FenlaVan.Component.Server.dll
fi
{
  echo "SET @img = 0x$(od -An -v -tx1 "$dll" | tr -d ' \n');"
  for id in Queue Reserve DailyTx Timer Large; do
    echo "REPLACE INTO SYSENVMEDIACOMPONENTIMG (MEDIAKINDCD, COMPONENTKINDID, COMPONENTID, ID, SYSCOMPONENTFILENAME, IMG, IMGHASH, IMGLEN, REGISTDATETIME, LASTUPDATEDATETIME)
      VALUES ('Server', 'InnerProc', '$id', UUID(), 'FenlaVan.Component.Server.dll', @img, UPPER(SHA2(@img, 256)), LENGTH(@img), NOW(), NOW());"
  done
} | mariadb -h "${FENLAVAN_DB_HOST:-127.0.0.1}" -P "${FENLAVAN_DB_PORT:-3307}" -u "${FENLAVAN_DB_USER:-fenlavan}" \
    -p"${FENLAVAN_DB_PASSWORD:-fenlavan}" "${FENLAVAN_DB_NAME:-fenlavan}"
echo "Stored $dll as the InnerProc components Queue, Reserve, DailyTx, Timer, Large"
