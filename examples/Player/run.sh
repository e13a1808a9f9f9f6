#!/usr/bin/env bash
# Starts the server stand-in and the game together, the game pointed at it through http_proxy.
# Settings: FISH_UPDATE=none|optional|forced|broken, FISH_WEB_PORT, FISH_GAME_PORT, FISH_SDK_ACCOUNT, ...
set -euo pipefail
cd "$(dirname "$0")/../.."
dotnet build FishGame.sln -v q -nologo >/dev/null
export FISH_WEB_PORT="${FISH_WEB_PORT:-8080}" FISH_GAME_PORT="${FISH_GAME_PORT:-9100}"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$FISH_WEB_PORT) 2>/dev/null && break; sleep 0.1; done
http_proxy="http://127.0.0.1:$FISH_WEB_PORT" dotnet examples/Player/bin/Debug/net10.0/Player.dll
