#!/usr/bin/env bash
# Runs the built Launcher.exe under mono in folders laid out from stubs/; run it under xvfb-run.
cd "$(dirname "$0")/.."
exe=bin/Debug/net48/Launcher.exe temp=$(mktemp -d) passed=0 failed=0
trap 'rm -rf "$temp"' EXIT
lay() { mkdir -p "$1" && cp "$exe" "$1" && cp -r stubs/runtime stubs/app "$1"; }
result() { if [ $? = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "failed: $1"; fi; }
starts() { # the exe's folder, the jar's folder
    [ "$(timeout 20 mono "$1/Launcher.exe")" = "$(printf '%s\n' "$2" -Dsun.java2d.d3d=false -Dsun.java2d.dpiaware=true -cp "$2/sclgs.jar" com.fennotix.Main)" ]
}
shows() { # the exe's folder, the message box's title
    mono "$1/Launcher.exe" & local pid=$!
    timeout 20 xdotool search --sync --name "^$2\$" > /dev/null; result "$2"
    kill $pid; wait $pid 2> /dev/null
}

lay "$temp/with space"; starts "$temp/with space" "$temp/with space/app"; result launch

lay "$temp/nested/exe"; mv "$temp/nested/exe/runtime" "$temp/nested"; mv "$temp/nested/exe/app/sclgs.jar" "$temp/nested/exe"
starts "$temp/nested/exe" "$temp/nested/exe"; result fallbacks

lay "$temp/version"; echo 'JAVA_VERSION="11.0.2"' > "$temp/version/runtime/release"; shows "$temp/version" "ePotpis Version Error"
lay "$temp/path"; rm "$temp/path/runtime/bin/javaw.exe"; shows "$temp/path" "ePotpis Path Error"
lay "$temp/critical"; chmod -x "$temp/critical/runtime/bin/javaw.exe"; shows "$temp/critical" "ePotpis Critical Error"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
