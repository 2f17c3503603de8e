// Stand-in for a serial port's line settings on a pseudo-terminal, preloaded into the program
// (LD_PRELOAD). Mono's SerialPort.Open sets the modem lines with TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC,
// which a pty refuses with ENOTTY; only there the line bits are kept in a variable and 0 is returned.
// A pty always keeps 8 data bits and no parity, which glibc's tcsetattr reports as EINVAL after the
// rest is set; that is taken as done. Every other call passes through.
// Build: gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

static int Lines;

int ioctl(int Fd, unsigned long Request, ...)
{
    static int (*RealIoctl)(int, unsigned long, ...);
    va_list Args;
    va_start(Args, Request);
    int *Bits = va_arg(Args, int *);
    va_end(Args);
    if (!RealIoctl)
        RealIoctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int Result = RealIoctl(Fd, Request, Bits);
    if (Result != -1 || errno != ENOTTY)
        return Result;
    switch (Request)
    {
        case TIOCMGET: *Bits = Lines; return 0;
        case TIOCMSET: Lines = *Bits; return 0;
        case TIOCMBIS: Lines |= *Bits; return 0;
        case TIOCMBIC: Lines &= ~*Bits; return 0;
    }
    return Result;
}

int tcsetattr(int Fd, int Actions, const struct termios *Settings)
{
    static int (*RealTcsetattr)(int, int, const struct termios *);
    if (!RealTcsetattr)
        RealTcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    int Result = RealTcsetattr(Fd, Actions, Settings);
    return Result == -1 && errno == EINVAL ? 0 : Result;
}
