#!/usr/bin/env bash
# Builds every part into bin/ and runs the tests under Mono (forms under a virtual display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all PATH="$PWD/stubs/bin:$PATH"
xvfb-run -a mono tests/bin/xunit.console.exe tests/bin/Tests.dll -appdomains denied
