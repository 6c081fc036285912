#!/usr/bin/env bash
# Builds the whole solution, then runs the tests (xunit, net48, under Mono). Arguments go to
# `dotnet test` (e.g. --filter SmokeTests). While a part does not build yet, the tests that need
# no part (the site helper and its smoke test) still run, and the script exits non-zero.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
if dotnet build AldaRa.slnx -nologo; then
  dotnet test tests/Tests.csproj -nologo "$@"
else
  echo "BUILD FAILED: the solution does not build; running only the tests that need no part (SmokeOnly)" >&2
  dotnet test tests/Tests.csproj -nologo -p:SmokeOnly=true "$@"
  exit 1
fi
