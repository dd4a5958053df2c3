#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono, with forms on a virtual X display.
set -eo pipefail
cd "$(dirname "$0")/.."
dotnet build ITiPropertyBrowser.slnx
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
MONO_IOMAP=all xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/ITiPropertyBrowser.Tests.dll -noshadow -parallel none "$@"
