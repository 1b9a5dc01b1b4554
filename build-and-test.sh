#!/bin/bash
# Builds Ethos and its tests, then runs the tests with xunit's console runner under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build tests/Ethos.Tests/Ethos.Tests.csproj -c Release
XDG_CONFIG_HOME="$(mktemp -d)" xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	tests/Ethos.Tests/bin/Release/net48/Ethos.Tests.dll -parallel none
