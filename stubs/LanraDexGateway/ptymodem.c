/*
 * Stand-in for the modem control lines (RTS, DTR, CTS, ...) of a serial adapter, for pseudo-terminals.
 *
 * A pseudo-terminal has no modem lines: the kernel answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with
 * ENOTTY, so a serial port library that raises RTS on open fails there. Loaded with LD_PRELOAD, this
 * library lets those requests on a pseudo-terminal keep the lines' state per descriptor instead, as
 * an adapter with nothing on its control lines would. Every other request goes to the C library.
 *
 *   gcc -shared -fPIC -o libptymodem.so ptymodem.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAX_FDS 4096

static int lines[MAX_FDS];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == 0 || errno != ENOTTY || fd < 0 || fd >= MAX_FDS || !isatty(fd))
        return result;

    switch (request)
    {
    case TIOCMGET:
        *(int *)arg = lines[fd];
        return 0;
    case TIOCMSET:
        lines[fd] = *(int *)arg;
        return 0;
    case TIOCMBIS:
        lines[fd] |= *(int *)arg;
        return 0;
    case TIOCMBIC:
        lines[fd] &= ~*(int *)arg;
        return 0;
    default:
        errno = ENOTTY;
        return result;
    }
}
