#!/usr/bin/env bash
# Starts the backend stand-in (stubs/Server, it stands in for the app's backend), waits until it prints its
# URLs, runs the host (stubs/Host) pointed at it, and stops the server when the host ends.
# Settings (environment): REST_PORT, GRPC_PORT (0 = any free port), DATA_DIR (the app folder), SERVER_DATA (seed file).
# The server's console (request lines, the "SMS" confirmation codes) goes to $SERVER_LOG; the SMS lines are also shown here.
set -euo pipefail
cd "$(dirname "$0")/.."
REST_PORT="${REST_PORT:-0}"
GRPC_PORT="${GRPC_PORT:-0}"
DATA_DIR="${DATA_DIR:-$PWD/.appdata}"
SERVER_LOG="${SERVER_LOG:-$(mktemp -t quavivio-server.XXXXXX)}"
mkdir -p "$DATA_DIR"

dotnet build stubs/Server/Server.csproj -c Debug -v q -nologo >&2
SERVER_ARGS=(--rest-port "$REST_PORT" --grpc-port "$GRPC_PORT")
if [ -n "${SERVER_DATA:-}" ]; then SERVER_ARGS+=(--data "$SERVER_DATA"); fi
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "${SERVER_ARGS[@]}" > "$SERVER_LOG" 2>&1 &
SERVER_PID=$!
TAIL_PID=""
stop() {
  if [ -n "$TAIL_PID" ]; then kill "$TAIL_PID" 2>/dev/null || true; fi
  kill "$SERVER_PID" 2>/dev/null || true
  wait "$SERVER_PID" 2>/dev/null || true
}
trap stop EXIT

for _ in $(seq 1 150); do
  if grep -q '^GRPC ' "$SERVER_LOG"; then break; fi
  if ! kill -0 "$SERVER_PID" 2>/dev/null; then cat "$SERVER_LOG" >&2; exit 1; fi
  sleep 0.2
done
REST_URL="$(grep -m1 '^REST ' "$SERVER_LOG" | cut -d' ' -f2)"
GRPC_URL="$(grep -m1 '^GRPC ' "$SERVER_LOG" | cut -d' ' -f2)"
if [ -z "$GRPC_URL" ]; then echo "backend stand-in did not start, see $SERVER_LOG" >&2; exit 1; fi
echo "backend stand-in: REST $REST_URL, gRPC $GRPC_URL, console in $SERVER_LOG" >&2
tail -n +1 --pid="$SERVER_PID" -f "$SERVER_LOG" | grep --line-buffered '^SMS to' >&2 &
TAIL_PID=$!

# The trailing "/" keeps the app's ApiEndpoint + "api/..." joins valid; the server folds the "//" the other joins make.
dotnet build stubs/Host/Host.csproj -c Debug -v q -nologo >&2
dotnet stubs/Host/bin/Debug/net10.0/Host.dll --api "$REST_URL/" --grpc "$GRPC_URL" --data "$DATA_DIR"
