#!/bin/sh
# Install step for the T4 service of the Visual Studio stand-in: Mono.TextTemplating compiles
# templates with the csc.exe it looks for beside Mono's mscorlib.dll, and Debian's Mono has none.
# This copies csc.exe, csc.exe.config and the dlls that Mono's folder lacks from the
# Microsoft.Net.Compilers.Toolset package (tasks/net472) into that folder; Mono's own files are
# never overwritten. Run as root; running it again changes nothing.
set -e
here=$(cd "$(dirname "$0")" && pwd)
mono_dir=${MONO_FRAMEWORK_DIR:-/usr/lib/mono/4.5}
version=4.0.1

packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
toolset="$packages/microsoft.net.compilers.toolset/$version/tasks/net472"
if [ ! -f "$toolset/csc.exe" ]; then
    # The stand-in's project fetches the package (and uses none of it).
    dotnet restore "$here/Flow.VisualStudioStandIn.csproj" >/dev/null
fi
if [ ! -f "$toolset/csc.exe" ]; then
    echo "install-csc.sh: $toolset/csc.exe not found" >&2
    exit 1
fi
if [ ! -f "$mono_dir/mscorlib.dll" ]; then
    echo "install-csc.sh: no Mono framework in $mono_dir" >&2
    exit 1
fi

copied=0
for file in "$toolset"/csc.exe "$toolset"/csc.exe.config "$toolset"/*.dll; do
    name=$(basename "$file")
    if [ ! -e "$mono_dir/$name" ]; then
        cp "$file" "$mono_dir/$name"
        copied=$((copied + 1))
    fi
done
echo "install-csc.sh: $copied file(s) copied into $mono_dir"
