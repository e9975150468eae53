#!/bin/sh
# Stand-in for the GS engine: builds libGsData64.so (Mono finds it for DllImport "GsData64.dll") into the add-in
# folder given, and puts the engine's programs (stand-ins that run and exit 0) into its RenveVel folder.
# Usage: stubs/GsData64/build.sh <addin-folder>
set -e
out=${1:?usage: build.sh <addin-folder>}
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$out/RenveVel"
gcc -std=gnu11 -O2 -Wall -shared -fPIC -o "$out/libGsData64.so" "$here/gsdata64.c" -lm
for prog in sscad.exe NSSLAB.exe GSSap64.exe NPfSteel.exe; do
	printf '#!/bin/sh\n# Stand-in for the GS engine program %s: it runs and exits 0.\nexit 0\n' "$prog" > "$out/RenveVel/$prog"
	chmod +x "$out/RenveVel/$prog"
done
