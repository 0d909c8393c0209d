#!/usr/bin/env bash
# Builds the program, starts the router stand-in and runs the program in a terminal, as its users do.
cd "$(dirname "$0")/.." || exit 2
dotnet build src -nologo -v q || exit 1
stubs/router.py 2>/dev/null &
router=$!
trap 'kill $router' EXIT
tries=0
until (: </dev/tcp/127.0.0.1/22) 2>/dev/null; do
    kill -0 $router 2>/dev/null && [ $((tries += 1)) -le 50 ] || { echo "stand-in did not start"; exit 1; }
    sleep 0.2
done
passed=0 failed=0
check() { # name, host, pattern of the lines to keep, the lines expected
    got=$(script -qec "dotnet run --project src --no-build -- $2" /dev/null <<< x | tr -d '\r' | grep -oE "$3")
    if [ "$got" = "$4" ]; then passed=$((passed + 1)); echo "ok: $1"
    else failed=$((failed + 1)); printf 'FAIL: %s, got:\n%s\n' "$1" "$got"; fi
}
prompt='Press any key to continue. . .'
expected=$(for cmd in 'sudo ping -c 1 8.8.8.8' 'sudo ping -c 1 172.16.11.17' 'sudo ipsec restart' \
    'sudo ping -c 1 172.16.11.17' exit; do printf "Executing '%s'\nrouter stand-in received '%s'\n" "$cmd" "$cmd"; done)
check "runs each command against the router, then waits for a key" 127.0.0.1 \
    "^(Executing|router stand-in received) .*|^$prompt" "$expected"$'\n'"$prompt"
check "prints the exception when the router can't be reached, then waits for a key" 127.0.0.2 \
    "Connection refused|^$prompt" "Connection refused"$'\n'"$prompt"
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
