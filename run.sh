#!/usr/bin/env bash
# Builds the Sensor Hub and starts it under Mono, from run/, where its default config path
# C:/inetpub/wwwroot/360/bluetoothle_devices.json is a relative one.
set -e
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
dotnet build src/code/ble_hub/ble_hub.csproj
mkdir -p "run/C:/inetpub/wwwroot/360"
cp -n src/code/ble_hub/bluetoothle_devices.json "run/C:/inetpub/wwwroot/360/"
export BLE_DEVICES="${BLE_DEVICES:-$root/stubs/ble_devices.txt}"
cd run
exec mono "$root/src/code/ble_hub/bin/Debug/net48/ble_hub.exe"
