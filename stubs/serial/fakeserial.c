/*
 * Stand-in for what a pseudo-terminal lacks as a serial port. Mono's SerialPort sets DTR/RTS
 * (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) and, for the 256000 baud custom rate, reads and writes
 * the serial line info (TIOCGSERIAL, TIOCSSERIAL); a pty answers those with "Inappropriate ioctl
 * for device", so the port cannot open. Preloaded (LD_PRELOAD), this library passes every ioctl
 * on and reports success for just those requests when the real call fails with ENOTTY or EINVAL.
 *
 * Build: gcc -shared -fPIC -o libfakeserial.so fakeserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

typedef int (*ioctl_fn)(int, unsigned long, void *);

int ioctl(int fd, unsigned long request, ...)
{
    static ioctl_fn real_ioctl;
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL))
    {
        switch (request)
        {
        case TIOCMGET:
            if (arg)
                *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR;
            errno = 0;
            return 0;
        case TIOCGSERIAL:
            if (arg)
            {
                /* A plain UART clock, so a custom divisor can be worked out from it. */
                memset(arg, 0, sizeof(struct serial_struct));
                ((struct serial_struct *)arg)->baud_base = 1843200 / 16;
            }
            errno = 0;
            return 0;
        case TIOCMSET:
        case TIOCMBIS:
        case TIOCMBIC:
        case TIOCSSERIAL:
            errno = 0;
            return 0;
        }
    }
    return result;
}
