/* Stand-in for a serial port, loaded into mono with LD_PRELOAD: opening the path of a Unix stream
 * socket (stubs/flash-programmer's) connects to it, and the terminal calls that Mono's SerialPort
 * makes (tcgetattr, tcsetattr, the DTR and RTS lines) succeed on a socket. All else goes to libc. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <termios.h>
#include <unistd.h>

static int is_socket(int fd)
{
    struct stat st;
    return fstat(fd, &st) == 0 && S_ISSOCK(st.st_mode);
}

int open(const char *path, int flags, ...)
{
    static int (*real)(const char *, int, ...);
    struct sockaddr_un addr = { .sun_family = AF_UNIX };
    va_list ap;
    va_start(ap, flags);
    if (!real) real = dlsym(RTLD_NEXT, "open");
    int fd = real(path, flags, va_arg(ap, int));
    va_end(ap);
    if (fd >= 0 || errno != ENXIO || strlen(path) >= sizeof addr.sun_path)
        return fd;
    /* open() of a socket fails with ENXIO: connect to it instead */
    strcpy(addr.sun_path, path);
    fd = socket(AF_UNIX, SOCK_STREAM, 0);
    if (connect(fd, (struct sockaddr *)&addr, sizeof addr) == 0)
        return fd;
    close(fd);
    errno = ENXIO;
    return -1;
}

int tcgetattr(int fd, struct termios *t)
{
    static int (*real)(int, struct termios *);
    if (!is_socket(fd)) {
        if (!real) real = dlsym(RTLD_NEXT, "tcgetattr");
        return real(fd, t);
    }
    memset(t, 0, sizeof *t);
    return 0;
}

int tcsetattr(int fd, int act, const struct termios *t)
{
    static int (*real)(int, int, const struct termios *);
    if (!is_socket(fd)) {
        if (!real) real = dlsym(RTLD_NEXT, "tcsetattr");
        return real(fd, act, t);
    }
    return 0;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if ((request == TIOCMGET || request == TIOCMSET) && is_socket(fd)) {
        if (request == TIOCMGET) *(int *)arg = 0;
        return 0;
    }
    if (!real) real = dlsym(RTLD_NEXT, "ioctl");
    return real(fd, request, arg);
}
