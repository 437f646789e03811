#!/usr/bin/env bash
# Installs Mono when missing, builds the solution and runs every test.
set -u
cd "$(dirname "$0")"

missing=""
for package in mono-devel libmono-system-data-services-client4.0-cil libmono-system-servicemodel-web4.0-cil; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null || exit 1
fi

dotnet build EnterpriseApplications.slnx || exit 1
dotnet test EnterpriseApplications.slnx --no-build
