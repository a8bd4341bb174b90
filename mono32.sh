#!/usr/bin/env bash
# Installs a 32-bit Mono beside the native one and runs a program under it.
#   ./mono32.sh install          (as root; does nothing that is already done)
#   ./mono32.sh PROGRAM.exe ARGS  (runs PROGRAM.exe in the 32-bit Mono)
# The viewer's code walks 32-bit C++ object layouts, so it needs 4-byte pointers.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dir="$here/.mono32"
case $(dpkg --print-architecture) in
  arm64) arch=armhf ;;
  amd64) arch=i386 ;;
  *) echo "mono32: no 32-bit architecture known for $(dpkg --print-architecture)" >&2; exit 1 ;;
esac
libs="libc6 libgcc-s1 zlib1g libgssapi-krb5-2 libcairo2 libexif12 libfontconfig1 libgif7
  libglib2.0-0 libharfbuzz0b libjpeg62-turbo libpango-1.0-0 libpangocairo-1.0-0 libpng16-16
  libtiff6 libx11-6"

install() {
  if [ -f "$dir/config" ]; then return; fi
  export DEBIAN_FRONTEND=noninteractive
  dpkg --print-foreign-architectures | grep -qx "$arch" || dpkg --add-architecture "$arch"
  apt-get update
  apt-get install -y --no-install-recommends mono-devel libmono-system-windows-forms4.0-cil \
    xvfb xauth $(for l in $libs; do printf '%s:%s ' "$l" "$arch"; done)
  rm -rf "$dir.tmp"; mkdir -p "$dir.tmp"
  (cd "$dir.tmp" && apt-get download "mono-runtime-sgen:$arch" "mono-runtime-common:$arch" "libgdiplus:$arch")
  for deb in "$dir.tmp"/*.deb; do dpkg -x "$deb" "$dir.tmp"; done
  rm -f "$dir.tmp"/*.deb
  sed "s|\$mono_libdir/|$dir/usr/lib/|g" /etc/mono/config > "$dir.tmp/config"
  mv "$dir.tmp" "$dir"
}

if [ "${1:-}" = install ]; then install; exit 0; fi
[ -f "$dir/config" ] || { echo "mono32: run './mono32.sh install' first" >&2; exit 1; }
export LD_LIBRARY_PATH="$dir/usr/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
exec "$dir/usr/bin/mono-sgen" --config "$dir/config" "$@"
