#!/bin/sh
# Stand-in for the GS engine: builds libGsData64.so (Mono finds it for DllImport "GsData64.dll") into the add-in
# folder given, and puts the engine's programs into its RenveVel folder: sscad.exe (sscad.c) and stand-ins that run and exit 0.
# Usage: stubs/GsData64/build.sh <addin-folder>
set -e
out=${1:?usage: build.sh <addin-folder>}
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$out/RenveVel"
gcc -std=gnu11 -O2 -Wall -shared -fPIC -o "$out/libGsData64.so" "$here/gsdata64.c" -lm
gcc -std=gnu11 -O2 -Wall -o "$out/RenveVel/sscad.exe" "$here/sscad.c" -lm
for prog in NSSLAB.exe GSSap64.exe NPfSteel.exe; do
	printf '#!/bin/sh\n# Stand-in for the GS engine program %s: it runs and exits 0.\nexit 0\n' "$prog" > "$out/RenveVel/$prog"
	chmod +x "$out/RenveVel/$prog"
done
