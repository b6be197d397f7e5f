#!/bin/sh
# The pages of the web tools post to /cgi-bin/TeachingTools.sh: this runs the program, which acts as
# a CGI program since the web server sets GATEWAY_INTERFACE (the query comes from QUERY_STRING, or
# from the posted body for POST). CYVENIA_EXE may name the program's CyveniaExe.dll; by default it is
# the one built in this repository (Release, else Debug).
repo=$(cd "$(dirname "$0")/.." && pwd)
exe=${CYVENIA_EXE:-}
if [ -z "$exe" ]; then
  for c in Release Debug; do
    f="$repo/002_CyveniaExe/bin/$c/net10.0/CyveniaExe.dll"
    if [ -f "$f" ]; then exe=$f; break; fi
  done
fi
exec dotnet "$exe"
