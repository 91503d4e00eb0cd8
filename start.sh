#!/usr/bin/env bash
# Starts the school API stand-in on 127.0.0.1:2001, then the phone with the app on it.
# The phone reads one touch a line from standard input (see README); options go to the phone, e.g. --data DIR.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/SchoolApi/SchoolApi.csproj -v q --nologo > /dev/null
dotnet build stubs/Phone/Phone.csproj -v q --nologo > /dev/null
dotnet stubs/SchoolApi/bin/Debug/net10.0/SchoolApi.dll &
api=$!
trap 'kill $api 2> /dev/null' EXIT
for _ in $(seq 100); do (exec 3<> /dev/tcp/127.0.0.1/2001) 2> /dev/null && break; sleep 0.2; done
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll "$@"
