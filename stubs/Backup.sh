#!/bin/sh
# Stands in for the console's backup tool: prints the arguments it got and exits 0.
echo "Backup tool: $*"
exit 0
