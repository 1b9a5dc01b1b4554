#!/bin/bash
# Builds Ethos and its tests, then runs the tests with xunit's console runner under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build tests/Ethos.Tests/Ethos.Tests.csproj -c Release
# The runner is copied beside the tests, so that the program finds its files (php/, dTree/, pictures) beside the executable
out=tests/Ethos.Tests/bin/Release/net48
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.* $out/
XDG_CONFIG_HOME="$(mktemp -d)" xvfb-run -a mono $out/xunit.console.exe $out/Ethos.Tests.dll -parallel none
