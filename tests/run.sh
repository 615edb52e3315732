#!/usr/bin/env bash
# Starts the database, builds the program and its tests, and runs the tests under Mono in a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash db/start.sh
dotnet build tests/WorkBreakdown.Tests/WorkBreakdown.Tests.csproj -nologo -v q -clp:ErrorsOnly
runner="$(ls -d ${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472)/xunit.console.exe"
set +e
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/WorkBreakdown.Tests/bin/WorkBreakdown.Tests.dll -noshadow -nocolor | tee /tmp/wbs-tests.log
rc=${PIPESTATUS[0]}
set -e
awk '/Total: /{gsub(",","");for(i=1;i<=NF;i++){if($i=="Total:")t=$(i+1);if($i=="Failed:")f=$(i+1);if($i=="Errors:")e=$(i+1);if($i=="Skipped:")s=$(i+1)}} END{if(t!="")print "tests: " t-f-s " passed, " f+e " failed, " s " skipped"}' /tmp/wbs-tests.log
exit $rc
