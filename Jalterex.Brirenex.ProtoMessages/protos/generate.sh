#!/usr/bin/env bash
# Regenerates src/Generated/*.cs from the .proto files beside this script, with the protoc of the
# Grpc.Tools package (the project references it, so `dotnet restore` puts it in the NuGet cache).
# Top-level declarations that the hand-kept files directly in src/ already hold (the reflection
# classes of device_software, status_transfer and events_config, RootResponse and the enum-only
# files) are cut from the output, so those files stay the ones in use. As in RootResponse.cs, the
# GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE branches are resolved to the buffer-based code.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
src="$here/../src"
case "$(uname -s)-$(uname -m)" in
  Darwin-*) tool=macosx_universal/protoc ;;
  *-aarch64 | *-arm64) tool=linux_arm64/protoc ;;
  *) tool=linux_x64/protoc ;;
esac
protoc="${PROTOC:-${NUGET_PACKAGES:-$HOME/.nuget/packages}/grpc.tools/2.85.0/tools/$tool}"
[ -x "$protoc" ] || { echo "protoc not found at $protoc: run dotnet restore on the Jalterex.Brirenex.ProtoMessages project" >&2; exit 1; }

tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
(cd "$here" && "$protoc" --proto_path=. --csharp_out="$tmp" *.proto)

existing=$(grep -hoE '^ *public (sealed |static )?(partial )?(enum|class) [A-Za-z0-9_]+' "$src"/*.cs | awk '{print $NF}' | tr '\n' ' ')
mkdir -p "$src/Generated"
rm -f "$src/Generated"/*.cs
for f in "$tmp"/*.cs; do
  awk '
    /^ *#if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE$/ { cond = 1; next }
    cond && /^ *#else$/ { cond = 2; next }
    cond && /^ *#endif$/ { cond = 0; next }
    cond != 2' "$f" | awk -v names="$existing" '
    BEGIN { n = split(names, a, " "); for (i = 1; i <= n; i++) drop[a[i]] = 1 }
    skipping { if ($0 == "  }") skipping = 0; next }
    /^  (\/\/\/|\[)/ { buf = buf $0 "\n"; next }
    {
      if (match($0, /^  public (sealed |static )?(partial )?(enum|class) [A-Za-z0-9_]+/)) {
        k = split(substr($0, RSTART, RLENGTH), w, " ")
        if (w[k] in drop) { buf = ""; skipping = 1; next }
      }
      printf "%s", buf; buf = ""; print
    }
    END { printf "%s", buf }' | cat -s > "$src/Generated/$(basename "$f")"
done
echo "generated: $(ls "$src/Generated" | tr '\n' ' ')"
