#!/usr/bin/env bash
# Starts the database, builds the program and its tests, and runs the tests under Mono in a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash db/start.sh
dotnet build tests/WorkBreakdown.Tests/WorkBreakdown.Tests.csproj -nologo -v q -clp:ErrorsOnly
bin=tests/WorkBreakdown.Tests/bin
# The runner runs in the tests' own folder and application domain, with the tests' settings (the program's App.config).
cp "$(ls -d ${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472)"/{xunit.console.exe,xunit.abstractions.dll,xunit.runner.*.dll} $bin/
cp $bin/WorkBreakdown.Tests.dll.config $bin/xunit.console.exe.config
# One runner process a test class: Mono's WinForms does not stand a whole run of windows in one process.
# The runners get a home of their own: Mono's file dialog opens in the last folder it saved there, which may be gone.
home=$(mktemp -d)
: > /tmp/wbs-tests.log
set +e
for f in tests/WorkBreakdown.Tests/*Tests.cs; do
    c=$(basename "$f" .cs)
    (cd $bin && HOME=$home MONO_IOMAP=all xvfb-run -a mono xunit.console.exe WorkBreakdown.Tests.dll -noshadow -nocolor -noappdomain -class WorkBreakdown.Tests.$c) 2>&1 | tee -a /tmp/wbs-tests.log | grep -E "Total:|\[FAIL\]|^      "
done
set -e
# Mono's WinForms may fail in a finalizer as the process exits after the run: the runner's summary line decides.
n=$(ls tests/WorkBreakdown.Tests/*Tests.cs | wc -l)
awk -v n=$n '/Total: /{gsub(",","");k++;for(i=1;i<=NF;i++){if($i=="Total:")t+=$(i+1);if($i=="Failed:")f+=$(i+1);if($i=="Errors:")e+=$(i+1);if($i=="Skipped:")s+=$(i+1)}} END{if(k<n)e+=n-k; print "tests: " t-f-s " passed, " f+e " failed, " s " skipped"; exit (f+e>0)}' /tmp/wbs-tests.log
