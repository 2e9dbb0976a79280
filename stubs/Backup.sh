#!/bin/sh
# Stands in for the console's backup tool: prints the arguments it got, records them one a line in
# a file beside it (its own path with .args added), and exits 0.
echo "Backup tool: $*"
printf '%s\n' "$@" > "$0.args"
exit 0
