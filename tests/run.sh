#!/usr/bin/env bash
# Builds the program, then runs it once per case and checks the line it prints and its exit code.
cd "$(dirname "$0")/.." && dotnet build -nologo -v q -o bin/test > /dev/null || exit 1
passed=0 failed=0

# check EXPECTED-LINE EXPECTED-CODE INPUT-COMMAND [VARIABLE=VALUE ...]
check()
{
    local want="$1" code="$2" input="$3" line got
    shift 3
    line=$(env -u GEO_PERMISSION -u GEO_LOCATION LC_ALL=C "$@" bin/test/pDocProDeviceLocation < <($input))
    got=$?
    if [ "$line" = "$want" ] && [ "$got" = "$code" ]; then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL: $* with '$input': got '$line' ($got), want '$want' ($code)"
    fi
}

check "47.64:-122.13" 1 "sleep 5" GEO_PERMISSION=Granted GEO_LOCATION=47.64,-122.13
check "Locatin Denied" 0 "sleep 5" GEO_PERMISSION=Denied GEO_LOCATION=47.64,-122.13
check "Locatin UnKnown" 0 "sleep 5" GEO_PERMISSION=Unknown GEO_LOCATION=47.64,-122.13
check "Locatin UnKnown" 0 "sleep 5" GEO_PERMISSION=Granted
check "Locatin Denied" 0 "sleep 5"
check "" 0 "echo"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
