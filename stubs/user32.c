/*
 * Stand-in for Windows' user32.dll MessageBeep under Mono on Linux: this machine has no speaker,
 * so instead of a beep it writes one line "MessageBeep 0x10" (the type in hex) to standard error.
 */
#include <stdio.h>

int MessageBeep(int type) {
    fprintf(stderr, "MessageBeep 0x%x\n", type);
    return 1;
}
