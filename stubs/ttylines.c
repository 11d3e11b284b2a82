/*
 * Stand-in for the modem lines of the torque meter's USB serial adapter (not the device itself):
 * an LD_PRELOAD library for a pseudo-terminal made by socat. A pseudo-terminal refuses TIOCMGET
 * and TIOCMSET with ENOTTY; only then TIOCMSET succeeds and TIOCMGET answers CTS and CD as the
 * words CTS and CD in the file that $TTY_LINES names. Every other call goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int result = real(fd, request, arg);
    if (result == 0 || errno != ENOTTY || (request != TIOCMGET && request != TIOCMSET))
        return result;

    if (request == TIOCMGET) {
        char text[64] = "";
        const char *path = getenv("TTY_LINES");
        FILE *file = path ? fopen(path, "r") : NULL;
        if (file) {
            fread(text, 1, sizeof text - 1, file);
            fclose(file);
        }
        *(int *)arg = (strstr(text, "CTS") ? TIOCM_CTS : 0) | (strstr(text, "CD") ? TIOCM_CD : 0);
    }
    return 0;
}
