/*
 * Stand-in for the keyboard's serial line, with a pseudo-terminal pair made by socat.
 * Loaded with LD_PRELOAD into the process that opens the port. A pseudo-terminal has no modem
 * lines, so the modem-line ioctls that Mono's SerialPort makes when it opens a port (TIOCMGET,
 * TIOCMSET, TIOCMBIS, TIOCMBIC for DTR and RTS) fail there with ENOTTY. This answers those as
 * done (TIOCMGET: no line set) and hands every other ioctl, and every other failure, on as it is.
 * Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
