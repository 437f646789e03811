#!/usr/bin/env bash
# Installs Mono when missing, builds the solution, starts the REST data services host and runs
# every test against it; exits with the tests' status.
set -u
cd "$(dirname "$0")"

missing=""
for package in mono-devel libmono-system-data-services-client4.0-cil libmono-system-servicemodel-web4.0-cil; do
    [ "$(dpkg-query -W -f='${Status}' "$package" 2>/dev/null)" = "install ok installed" ] || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null || exit 1
fi

dotnet build EnterpriseApplications.slnx || exit 1

mono Fennoro.DataServices/bin/Debug/net48/FennoroDataServices.exe &
host=$!
trap 'kill $host' EXIT
for attempt in $(seq 30); do
    curl -s -o /dev/null http://localhost/BTSRFIDDataServices/BTSRFIDManagementService.svc/ && break
    sleep 1
done
dotnet test EnterpriseApplications.slnx --no-build
