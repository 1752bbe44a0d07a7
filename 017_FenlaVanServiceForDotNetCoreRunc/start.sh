#!/usr/bin/env bash
# Starts the program on this machine:
#   bash 017_FenlaVanServiceForDotNetCoreRunc/start.sh        build the layout, prepare MariaDB, write the connection config, start 017
#   bash 017_FenlaVanServiceForDotNetCoreRunc/start.sh stop   stop 017 and the three processes it watches
# Layout (FENLAVAN_DEPLOY_DIR, default ./deploy):
#   dotnet/           this machine's dotnet (017 starts ../dotnet/dotnet)
#   app/              017, the web host FenlaVanWebApi, 004, the providers and FenlaVan.Transaction.JobTx
#   app/Service/      FenlaVan.Service (the five distributors), FenlaVan.Service.Msnger, FenlaVan.Server.Large,
#                     FenlaVan.Server.Batch, the providers and FenlaVan.Transaction.JobTx
# The repository is created with schema and seed the first time (FENLAVAN_DB_FRESH=1 recreates it).
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
deploy=${FENLAVAN_DEPLOY_DIR:-$root/deploy}
app=$deploy/app
service=$app/Service
export FENLAVAN_DB_PORT=${FENLAVAN_DB_PORT:-3307} FENLAVAN_DB_NAME=${FENLAVAN_DB_NAME:-fenlavan}

if [ "${1:-start}" = stop ]; then
  [ -f "$deploy/runcher.pid" ] && kill "$(cat "$deploy/runcher.pid")" 2>/dev/null || true
  pkill -f 'FenlaVanWebApi.dll|Service/FenlaVan.Service.dll|Service/FenlaVan.Service.Msnger.dll|FenlaVan.Server.(Large|Batch).dll' || true
  exit 0
fi

# one build, then each program's output over the providers and the JobTx handler (the program's own files win)
dotnet build "$root/FenlaVan.slnx" -c Release -p:CopyLocalLockFileAssemblies=true -v q -clp:ErrorsOnly
out() { echo "$(cd "$root" && echo $1)/bin/Release/net10.0/."; }
mkdir -p "$app" "$service"
# each provider with the Linux builds of its client's libraries (runtimes/unix|linux) at the root, where Assembly.LoadFrom finds them
for p in 005_* 006_* 007_* 008_* 009_* 010_* 011_* 012_* 025_* 032_* 033_* 029_*; do for d in "$app" "$service"; do
  cp -r "$root/$(out "$p")" "$d"; cp "$root/$(out "$p")"/runtimes/{unix,linux}/lib/*/*.dll "$d" 2>/dev/null || true
done; done
for p in 004_* 017_* 028_*; do cp -r "$root/$(out "$p")" "$app"; done
for p in 014_* 031_* 020_* 015_*; do cp -r "$root/$(out "$p")" "$service"; done
ln -sfn "$(dirname "$(readlink -f "$(command -v dotnet)")")" "$deploy/dotnet"

# the system repository, the server components, and this machine's dotnet for the programs 016 starts
if [ "${FENLAVAN_DB_FRESH:-0}" = 1 ] || ! bash "$root/.ci/mariadb.sh" serve >/dev/null || \
   ! mariadb --socket="${FENLAVAN_DB_DIR:-/tmp/fenlavan-mariadb}/mariadb.sock" -uroot -e "use \`$FENLAVAN_DB_NAME\`" 2>/dev/null; then
  bash "$root/.ci/mariadb.sh" start
fi
bash "$root/030_FenlaVanComponentServer/store-components.sh" "$root/$(out 030_*)/FenlaVan.Component.Server.dll"
mariadb --socket="${FENLAVAN_DB_DIR:-/tmp/fenlavan-mariadb}/mariadb.sock" -uroot "$FENLAVAN_DB_NAME" -e \
  "DELETE FROM SYSCFGOPTIONVALUE WHERE JOBID = 'Sys' AND JOBOPTIONID = 'DotNetExecPath';
   INSERT INTO SYSCFGOPTIONVALUE (JOBID, JOBOPTIONID, ID, OPTIONVALUE, REGISTDATETIME) VALUES ('Sys', 'DotNetExecPath', UUID(), '$deploy/dotnet/dotnet', NOW());"

# the connection config, written by 004 with its answers (copied by 004 into Service/)
(cd "$app" && printf 'MySql\n127.0.0.1\nInitial Catalog=%s;Port=%s\nfenlavan\nfenlavan\n' "$FENLAVAN_DB_NAME" "$FENLAVAN_DB_PORT" | \
  ../dotnet/dotnet FenlaVan.Data.Conn.Config.App.dll >/dev/null)

cd "$app"
export LD_LIBRARY_PATH=$app/clidriver/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}   # the DB2 client (025) for 017 and what it starts
nohup ../dotnet/dotnet FenlaVan.Service.ForDotNetCore.Runcher.Linux.dll > "$deploy/runcher.log" 2>&1 &
echo $! > "$deploy/runcher.pid"
echo "started: 017 (pid $(cat "$deploy/runcher.pid")), log $deploy/runcher.log; web host on http://127.0.0.1:5080/"
