#!/usr/bin/env bash
# Installs what is missing, builds the native codec library, Norlalix.Core (both targets), the
# WinRT imaging stand-in and the example, then runs the tests.
set -euo pipefail
cd "$(dirname "$0")"

missing=()
command -v cmake >/dev/null || missing+=(cmake)
for package in pkg-config libjpeg62-turbo-dev libpng-dev libwebp-dev libavif-dev; do
    dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
done
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update
    apt-get install -y --no-install-recommends "${missing[@]}"
fi

dotnet build Norlalix.Core/Norlalix.Core.csproj
dotnet build example/Norlalix.Example/Norlalix.Example.csproj
dotnet test Norlalix.Core/tests/Norlalix.Core.Tests/Norlalix.Core.Tests.csproj | tee /tmp/norlalix-test.log
summary=$(grep -Eo 'Failed: +[0-9]+, Passed: +[0-9]+' /tmp/norlalix-test.log | tail -n 1)
echo "$(echo "$summary" | grep -Eo 'Passed: +[0-9]+' | grep -Eo '[0-9]+') passed, $(echo "$summary" | grep -Eo 'Failed: +[0-9]+' | grep -Eo '[0-9]+') failed"
