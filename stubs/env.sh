# Sourced by start.sh and test.sh: builds the native stand-ins (the Win32 library and the
# simulated logger) into stubs/bin and sets the environment that puts them in place of the
# logger on USB and Windows' calls. LD_PRELOAD="$WIN32_STUB" goes on the command that runs Mono.
stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
mkdir -p "$stubs/bin"
gcc -shared -fPIC -O2 -o "$stubs/bin/libwin32stub.so" "$stubs/win32/win32.c"
ln -sf libwin32stub.so "$stubs/bin/libsetupapi.so"
ln -sf libwin32stub.so "$stubs/bin/libuser32.so"
gcc -O2 -o "$stubs/bin/logger" "$stubs/logger/logger.c" -lm

export WIN32_STUB="$stubs/bin/libwin32stub.so"
export LD_LIBRARY_PATH="$stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export USB_HID_DIR="${USB_HID_DIR:-$(mktemp -d)}"
export MONO_IOMAP=all
# The worker thread shows a message box of its own; with the X input method on, that races the
# main thread inside Xlib (XFilterEvent) and can crash Mono.
export MONO_WINFORMS_XIM_STYLE=disabled
