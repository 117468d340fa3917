#!/bin/sh
# Stand-in for the simulator's installation, which writes its resource folder into the registry
# (HKEY_CLASSES_ROOT\Software\Software Untergrund\EEXP, value ResBase).
# Usage, as root: stubs/resbase.sh DIR
# Writes ResBase = DIR where Mono's Registry.ClassesRoot reads it.
set -e
key="/etc/mono/registry/ClassesRoot/software/software untergrund/eexp"
dir=$(printf '%s' "$1" | sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g')
mkdir -p "$key"
printf '<values>\n<value name="ResBase"\ntype="string">%s</value>\n</values>\n' "$dir" > "$key/values.xml"
