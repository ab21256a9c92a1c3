#!/usr/bin/env bash
# Stand-in for the FTDI driver's registry entries: writes the FTDIBUS keys the UST100 port picker
# reads (Services\FTDIBUS\Enum and Enum\FTDIBUS\VID_0403+PID_6001+<serial>A\0000\Device Parameters)
# into Mono's registry for LocalMachine, one entry per adapter of the shared adapter list.
# Usage: ftdi-registry.sh [adapters file]   (default: $FTDI_ADAPTERS, else adapters.txt beside this script)
# Env MONO_REGISTRY_ROOT overrides /etc/mono/registry (Mono itself reads MONO_REGISTRY_PATH).
#
# Mono lower-cases every key path it opens, but GetSubKeyNames() returns directory names verbatim.
# So each device key is a lower-case directory, plus a symlink with the serial's own case (when the
# serial has upper-case letters) for GetSubKeyNames() to report; the program ignores the lower-case
# name (its serial doesn't match) and opens the mixed-case one, which Mono resolves through the
# lower-case directory.
set -euo pipefail

here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
list=${1:-${FTDI_ADAPTERS:-$here/adapters.txt}}
machine=${MONO_REGISTRY_ROOT:-/etc/mono/registry}/LocalMachine
services=$machine/system/currentcontrolset/services/ftdibus/enum
enum=$machine/system/currentcontrolset/enum/ftdibus

[ -r "$list" ] || { echo "ftdi-registry.sh: cannot read adapter list $list" >&2; exit 1; }

xml() { local s=${1//&/&amp;}; s=${s//</&lt;}; s=${s//>/&gt;}; printf '%s' "${s//\"/&quot;}"; }
lower() { printf '%s' "$1" | tr '[:upper:]' '[:lower:]'; }

mkdir -p "$services" "$enum"
find "$enum" -mindepth 1 -maxdepth 1 -iname 'vid_0403+pid_6001+*' -exec rm -rf {} +

count=0
entries=
while IFS= read -r line || [ -n "$line" ]; do
    line=${line%$'\r'}
    case $line in '#'* | '') continue ;; esac
    serial=${line%%$'\t'*}
    rest=${line#*$'\t'}; rest=${rest#*$'\t'}
    port=${rest%%$'\t'*}
    [ -n "$serial" ] || continue
    entries+="<value name=\"$count\" type=\"string\">$(xml "USB\\VID_0403&PID_6001\\$serial")</value>"
    count=$((count + 1))

    key="VID_0403+PID_6001+${serial}A"
    dir=$enum/$(lower "$key")
    mkdir -p "$dir/0000/device parameters"
    printf '<values><value name="PortName" type="string">%s</value></values>\n' "$(xml "$port")" \
        > "$dir/0000/device parameters/values.xml"
    # A serial without upper-case letters already matches through the lower-case name alone.
    [ "$serial" = "$(lower "$serial")" ] || ln -sfn "$(lower "$key")" "$enum/$key"
done < "$list"

printf '<values><value name="Count" type="int">%d</value>%s</values>\n' "$count" "$entries" > "$services/values.xml"
echo "ftdi-registry.sh: $count adapter(s) from $list written to $machine"
