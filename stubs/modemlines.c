/*
 * Stand-in for a serial port's modem control lines, for the modem stand-in's pseudo-terminal.
 * Mono's SerialPort.Open sets DTR and RTS with the TIOCMGET and TIOCMSET ioctls, which a
 * pseudo-terminal refuses with ENOTTY. Loaded with LD_PRELOAD, this answers those two requests
 * for a terminal that refuses them by keeping the line bits in memory, and passes every other
 * call through unchanged. A real modem does not need it.
 * Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET)
        && fd >= 0 && fd < 1024 && isatty(fd))
    {
        if (request == TIOCMGET)
            *(int *)arg = lines[fd];
        else
            lines[fd] = *(const int *)arg;
        return 0;
    }
    return result;
}
