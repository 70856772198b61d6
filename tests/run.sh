#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb; the last line is "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
if ! dotnet build IxreZa.slnx -nologo -v q; then
  echo "0 passed, 1 failed"
  exit 1
fi
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
# The runner starts from a folder beside the tests, so that the program finds the stand-in of
# DiversityCollection beside the parent of its start folder.
rm -rf tests/bin/Debug/runner tests/bin/Debug/DiversityCollection
cp -r "$packages/xunit.runner.console/2.9.3/tools/net472" tests/bin/Debug/runner
cp -r src/bin/Debug/DiversityCollection tests/bin/Debug/
runner=tests/bin/Debug/runner/xunit.console.exe
out=$(mktemp)
# The program's settings and workbench folder go to a home of the test run's own.
home=$(mktemp -d)
HOME="$home" MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/IxreZa.Tests.dll -noshadow -parallel none | tee "$out"
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" "$out" | tail -n 1)
rm -rf "$out" "$home"
if [ -z "$summary" ]; then
  echo "0 passed, 1 failed"
  exit 1
fi
number() { echo "$summary" | sed -E "s/.*$1: ([0-9]+).*/\1/"; }
failed=$(( $(number Failed) + $(number Errors) ))
passed=$(( $(number Total) - $(number Failed) - $(number Skipped) ))
echo "$passed passed, $failed failed, $(number Skipped) skipped"
[ "$failed" -eq 0 ]
