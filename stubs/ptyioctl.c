/*
 * Stand-in for a serial port's modem-control lines, for use with LD_PRELOAD.
 *
 * A pseudo-terminal has no modem-control lines, so the ioctls that read and set them fail with
 * ENOTTY and Mono's SerialPort.Open throws. This library answers TIOCMGET, TIOCMSET, TIOCMBIS and
 * TIOCMBIC with success when the real call fails that way (TIOCMGET reporting no lines set) and
 * passes every other call through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (real_ioctl == NULL)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
        {
            *(int *)arg = 0;
        }

        return 0;
    }

    return result;
}
