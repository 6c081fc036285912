#!/usr/bin/env bash
# Builds the whole solution, then runs the tests (xunit, net48, under Mono). Arguments go to
# `dotnet test` (e.g. --filter FrontTests).
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build AldaRa.slnx -nologo || exit 1
dotnet test tests/Tests.csproj -nologo "$@"
