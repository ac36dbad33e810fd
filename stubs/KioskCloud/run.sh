#!/usr/bin/env bash
# Stand-in for the kiosk vendor's cloud services: builds stubs/KioskCloud and starts it in the
# background, waiting until it answers; or stops the one it started.
#   run.sh [start]   build, start, wait for "ready" and an HTTPS answer (prints the pid)
#   run.sh stop      stop the server whose pid is in $KIOSKCLOUD_PIDFILE
# Passes KIOSKCLOUD_CONFIG / _CONTENT / _UPDATES / _CERT_DIR / _HTTPS_PORT / _AMQP_PORT through.
set -euo pipefail

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
pidfile="${KIOSKCLOUD_PIDFILE:-/tmp/kioskcloud.pid}"
logfile="${KIOSKCLOUD_LOG:-/tmp/kioskcloud.log}"

if [ "${1:-start}" = stop ]; then
  if [ -s "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
    kill "$(cat "$pidfile")"
    for _ in $(seq 50); do kill -0 "$(cat "$pidfile")" 2>/dev/null || break; sleep 0.1; done
  fi
  rm -f "$pidfile"
  exit 0
fi

if [ -s "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
  echo "run.sh: KioskCloud already running (pid $(cat "$pidfile"))"; exit 0
fi

# Relative paths given by the caller are taken from the caller's folder.
for v in KIOSKCLOUD_CONFIG KIOSKCLOUD_CONTENT KIOSKCLOUD_UPDATES KIOSKCLOUD_CERT_DIR; do
  if [ -n "${!v:-}" ]; then export "$v=$(realpath -m "${!v}")"; fi
done

dotnet build "$here/KioskCloud.csproj" -c Release -nologo -v q -o "$here/bin/run" >/dev/null
cd "$here"
nohup dotnet "$here/bin/run/KioskCloud.dll" >"$logfile" 2>&1 </dev/null &
pid=$!
echo "$pid" >"$pidfile"

port="${KIOSKCLOUD_HTTPS_PORT:-443}"
for _ in $(seq 300); do
  if ! kill -0 "$pid" 2>/dev/null; then
    echo "run.sh: KioskCloud exited; log $logfile:" >&2; tail -n 30 "$logfile" >&2; rm -f "$pidfile"; exit 1
  fi
  if grep -q "KioskCloud ready" "$logfile" &&
     [ "$(curl -s -o /dev/null -w '%{http_code}' "https://kiosk-content.example:$port/" || true)" != 000 ]; then
    echo "run.sh: KioskCloud running (pid $pid, log $logfile)"; exit 0
  fi
  sleep 0.2
done
echo "run.sh: KioskCloud did not answer within 60 s; log $logfile" >&2
exit 1
