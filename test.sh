#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, and runs the tests under Xvfb.
set -e
cd "$(dirname "$0")"
. stubs/env.sh
xvfb-run -a env LD_PRELOAD="$WIN32_STUB" dotnet test tests/Zalvalor.Tests "$@"
