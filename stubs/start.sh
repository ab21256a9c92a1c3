#!/usr/bin/env bash
# Starts UST100.exe under Mono as a user does, with the stand-ins in place of the hardware:
# builds if needed, writes the FTDI driver's registry keys from stubs/adapters.txt, starts the
# transmitter stand-in (model code and register file as arguments) and runs the program in a
# private mount namespace whose /dev holds only what Mono needs plus the adapter's port
# /dev/ttyUSBCOM3 (the port picker takes every listed port name apart at "COM"). Printing
# needs a CUPS printer: when there is none, it starts cupsd and adds a PDF printer (cups-pdf).
# Usage: stubs/start.sh [model code, default 20] [register file, default stubs/registers.txt]
set -euo pipefail
top=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
model=${1:-20}
registers=$(realpath "${2:-$top/stubs/registers.txt}")
bin=$top/UST100/bin/Debug/net48
dev=/tmp/ust100-dev

dotnet build -nologo -v q "$top/UST100/UST100.csproj" >/dev/null
make -s -C "$top/stubs/native"
cp "$top/stubs/UST100.exe.config" "$top/stubs/native/libkernel32.so" "$top/stubs/native/libFTD2XX.so" "$bin/"
export FTDI_ADAPTERS=$top/stubs/adapters.txt
bash "$top/stubs/ftdi-registry.sh" "$FTDI_ADAPTERS"
# Mono prints (and previews) through CUPS: without a printer, a PDF printer (cups-pdf).
if ! lpstat -d 2>/dev/null | grep -q 'destination:'; then
    pgrep -x cupsd >/dev/null || cupsd
    lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null && lpadmin -d PDF
fi

# The namespace's /dev is this folder, so the transmitter's link shows up there and goes away
# when the transmitter stops.
rm -rf "$dev"; mkdir -p "$dev"
transmitter="$top/stubs/native/transmitter $dev/ttyUSBCOM3 $registers $model"
$transmitter &
pid=$!
trap 'kill $pid 2>/dev/null || true' EXIT
echo "Stop the transmitter: kill $pid; start it again: $transmitter &"

unshare -m --propagation private bash -c '
    dev=$1; bin=$2
    for n in null zero random urandom full tty; do touch "$dev/$n"; mount --bind "/dev/$n" "$dev/$n"; done
    mkdir "$dev/pts" "$dev/shm"
    mount --rbind /dev/pts "$dev/pts"
    mount --bind /dev/shm "$dev/shm"
    ln -s pts/ptmx "$dev/ptmx"
    ln -s /proc/self/fd "$dev/fd"
    mount --rbind "$dev" /dev
    cd "$bin" && MONO_IOMAP=all mono UST100.exe' _ "$dev" "$bin"
