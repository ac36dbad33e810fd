#!/usr/bin/env bash
# Stand-in for the kiosk vendor's cloud services: machine setup for stubs/KioskCloud.
# Makes a private CA and a server certificate for every host the stand-in answers, trusts the CA
# system-wide, and points those hosts at 127.0.0.1 in /etc/hosts. Run as root; safe to run again.
set -euo pipefail

CERT_DIR="${KIOSKCLOUD_CERT_DIR:-/var/lib/kioskcloud}"
HOSTS=(
  api.kioskcloud.example
  api.kioskvendor.example
  portal.kiosk-vendor.example
  portal.kioskvendor.example
  kiosk-content.example
  lanrimex.blob.core.windows.net
  kiosk-hub.example
  messaging-namespace.example
  www.google.com
)

if [ "$(id -u)" -ne 0 ]; then echo "setup.sh: run as root" >&2; exit 1; fi

# openssl and ca-certificates for the certificates; curl for run.sh's readiness check.
if ! command -v openssl >/dev/null || ! command -v update-ca-certificates >/dev/null || ! command -v curl >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq openssl ca-certificates curl >/dev/null
fi

mkdir -p "$CERT_DIR"
cd "$CERT_DIR"

# The private CA, made once.
if [ ! -s ca.key ] || [ ! -s ca.crt ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 \
    -keyout ca.key -out ca.crt -subj "/CN=KioskCloud stand-in CA" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
  rm -f server.crt server.pfx
fi
chmod 600 ca.key

# The server certificate, made again when it is missing, about to expire, or misses a host.
renew=0
if [ ! -s server.crt ] || [ ! -s server.key ] || ! openssl x509 -in server.crt -noout -checkend 86400 >/dev/null; then
  renew=1
else
  for h in "${HOSTS[@]}"; do
    openssl x509 -in server.crt -noout -checkhost "$h" | grep -q "does match" || renew=1
  done
fi
if [ "$renew" = 1 ]; then
  san=$(printf 'DNS:%s,' "${HOSTS[@]}")"DNS:localhost,IP:127.0.0.1"
  cat > server.ext <<EOF
basicConstraints=CA:FALSE
keyUsage=critical,digitalSignature,keyEncipherment
extendedKeyUsage=serverAuth
subjectAltName=$san
EOF
  openssl req -newkey rsa:2048 -nodes -sha256 -keyout server.key -out server.csr \
    -subj "/CN=${HOSTS[0]}" 2>/dev/null
  openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 825 -sha256 \
    -extfile server.ext -out server.crt 2>/dev/null
  rm -f server.csr server.ext server.pfx
fi
chmod 600 server.key
if [ ! -s server.pfx ]; then
  openssl pkcs12 -export -in server.crt -inkey server.key -out server.pfx -passout pass:
fi
chmod 600 server.pfx

# Trust the CA system-wide (HttpClient, SslStream and so the AMQP client read this store).
if ! cmp -s ca.crt /usr/local/share/ca-certificates/kioskcloud-ca.crt; then
  mkdir -p /usr/local/share/ca-certificates
  cp ca.crt /usr/local/share/ca-certificates/kioskcloud-ca.crt
  update-ca-certificates >/dev/null
fi

# Point each host at 127.0.0.1, once.
for h in "${HOSTS[@]}"; do
  if ! grep -Eq "^[[:space:]]*127\.0\.0\.1[[:space:]]+([^#]*[[:space:]])?${h//./\\.}([[:space:]]|$)" /etc/hosts; then
    echo "127.0.0.1 $h  # kioskcloud" >> /etc/hosts
  fi
done

echo "setup.sh: certificates in $CERT_DIR (ca.crt, server.pfx), CA trusted, ${#HOSTS[@]} hosts in /etc/hosts"
