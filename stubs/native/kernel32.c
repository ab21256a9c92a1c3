/* Stand-in for the Win32 serial port API of kernel32.dll (CreateFile, ReadFile, WriteFile,
 * Get/SetCommState, Get/SetCommTimeouts, ...) as libkernel32.so for Mono on Linux.
 * The handle is the file descriptor; errno is set to the Win32 error code on failure. */
#define _DEFAULT_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdint.h>
#include <string.h>
#include <sys/file.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_GEN_FAILURE 31
#define ERROR_INVALID_PARAMETER 87
#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)
#define MAX_FD 4096

typedef struct {
    uint32_t DCBlength, BaudRate, flags;
    uint16_t wReserved, XonLim, XoffLim;
    uint8_t ByteSize, Parity, StopBits;
    char XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
    uint16_t wReserved1;
} DCB;

typedef struct {
    uint32_t ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant,
        WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant;
} COMMTIMEOUTS;

/* Per handle: timeouts, and the line settings last set (a pty keeps no parity/byte size). */
static struct { int open, have_line; COMMTIMEOUTS to; uint8_t size, parity, stop; } ports[MAX_FD];

static int fd_of(void *h)
{
    intptr_t fd = (intptr_t)h;
    if (fd < 0 || fd >= MAX_FD || !ports[fd].open) { errno = ERROR_INVALID_HANDLE; return -1; }
    return (int)fd;
}

static void make_raw(struct termios *t)
{
    cfmakeraw(t);
    t->c_cflag |= CLOCAL | CREAD;
    t->c_cc[VMIN] = 0;
    t->c_cc[VTIME] = 0;
}

static const struct { uint32_t baud; speed_t speed; } speeds[] = {
    {300, B300}, {600, B600}, {1200, B1200}, {2400, B2400}, {4800, B4800}, {9600, B9600},
    {19200, B19200}, {38400, B38400}, {57600, B57600}, {115200, B115200}, {230400, B230400},
    {460800, B460800}, {921600, B921600},
};
#define NSPEEDS (sizeof speeds / sizeof speeds[0])

void *CreateFile(const char *name, uint32_t access, uint32_t share, void *security,
                 uint32_t creation, uint32_t flags, void *template_file)
{
    struct termios t;
    int fd, e;
    (void)access; (void)share; (void)security; (void)creation; (void)flags; (void)template_file;
    if (!name) { errno = ERROR_FILE_NOT_FOUND; return INVALID_HANDLE_VALUE; }
    if (strncmp(name, "\\\\.\\", 4) == 0) name += 4;
    fd = open(name, O_RDWR | O_NOCTTY | O_NONBLOCK);
    if (fd < 0) {
        e = errno;
        errno = (e == EACCES || e == EPERM || e == EBUSY) ? ERROR_ACCESS_DENIED : ERROR_FILE_NOT_FOUND;
        return INVALID_HANDLE_VALUE;
    }
    if (fd >= MAX_FD) { close(fd); errno = ERROR_FILE_NOT_FOUND; return INVALID_HANDLE_VALUE; }
    if (flock(fd, LOCK_EX | LOCK_NB) < 0) { /* exclusive open, like share mode 0 */
        e = errno;
        close(fd);
        errno = (e == EWOULDBLOCK || e == EBUSY) ? ERROR_ACCESS_DENIED : ERROR_FILE_NOT_FOUND;
        return INVALID_HANDLE_VALUE;
    }
    fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) & ~O_NONBLOCK);
    if (tcgetattr(fd, &t) == 0) {
        make_raw(&t);
        tcsetattr(fd, TCSANOW, &t);
    }
    memset(&ports[fd], 0, sizeof ports[fd]);
    ports[fd].open = 1;
    errno = 0;
    return (void *)(intptr_t)fd;
}

void *CreateFileA(const char *name, uint32_t access, uint32_t share, void *security,
                  uint32_t creation, uint32_t flags, void *template_file)
{
    return CreateFile(name, access, share, security, creation, flags, template_file);
}

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

int ReadFile(void *h, unsigned char *buf, uint32_t n, uint32_t *nRead, void *overlapped)
{
    int fd = fd_of(h);
    COMMTIMEOUTS *to;
    long long total, deadline;
    uint32_t got = 0;
    (void)overlapped;
    if (nRead) *nRead = 0;
    if (fd < 0) return 0;
    to = &ports[fd].to;
    total = to->ReadTotalTimeoutConstant + (long long)to->ReadTotalTimeoutMultiplier * n;
    deadline = now_ms() + total;
    while (got < n) {
        struct pollfd p = {fd, POLLIN, 0};
        long long wait = deadline - now_ms();
        int r;
        if (wait < 0) wait = 0;
        r = poll(&p, 1, (int)wait);
        if (r < 0) {
            if (errno == EINTR) continue;
            goto fail;
        }
        if (r == 0) break; /* timeout */
        if (p.revents & POLLIN) {
            ssize_t k = read(fd, buf + got, n - got);
            if (k > 0) { got += (uint32_t)k; continue; }
            if (k < 0 && (errno == EINTR || errno == EAGAIN)) continue;
            goto fail; /* EOF or EIO: the other side went away */
        }
        if (p.revents & (POLLHUP | POLLERR | POLLNVAL)) goto fail;
    }
    if (nRead) *nRead = got;
    return 1;
fail:
    if (nRead) *nRead = got;
    errno = ERROR_GEN_FAILURE;
    return 0;
}

int WriteFile(void *h, const unsigned char *buf, uint32_t n, uint32_t *nWritten, void *overlapped)
{
    int fd = fd_of(h);
    uint32_t done = 0;
    (void)overlapped;
    if (nWritten) *nWritten = 0;
    if (fd < 0) return 0;
    while (done < n) {
        ssize_t k = write(fd, buf + done, n - done);
        if (k < 0 && errno == EINTR) continue;
        if (k <= 0) {
            if (nWritten) *nWritten = done;
            errno = ERROR_GEN_FAILURE;
            return 0;
        }
        done += (uint32_t)k;
    }
    tcdrain(fd);
    if (nWritten) *nWritten = done;
    return 1;
}

int CloseHandle(void *h)
{
    int fd = fd_of(h);
    if (fd < 0) return 0;
    ports[fd].open = 0;
    close(fd);
    return 1;
}

int CancelIo(void *h) { (void)h; return 1; }

int SetupComm(void *h, uint32_t inQueue, uint32_t outQueue)
{
    (void)inQueue; (void)outQueue;
    return fd_of(h) >= 0;
}

int PurgeComm(void *h, uint32_t flags)
{
    int fd = fd_of(h);
    (void)flags;
    if (fd < 0) return 0;
    if (tcflush(fd, TCIOFLUSH) < 0) { errno = ERROR_GEN_FAILURE; return 0; }
    return 1;
}

int ClearCommError(void *h, uint32_t *errors, void *comstat)
{
    (void)comstat;
    if (fd_of(h) < 0) return 0;
    if (errors) *errors = 0;
    return 1;
}

int SetCommBreak(void *h)
{
    int fd = fd_of(h);
    if (fd < 0) return 0;
    tcsendbreak(fd, 0);
    return 1;
}


int GetCommState(void *h, DCB *dcb)
{
    int fd = fd_of(h);
    struct termios t;
    speed_t sp;
    size_t i;
    if (fd < 0) return 0;
    if (!dcb) { errno = ERROR_INVALID_PARAMETER; return 0; }
    if (tcgetattr(fd, &t) < 0) { errno = ERROR_GEN_FAILURE; return 0; }
    memset(dcb, 0, sizeof *dcb);
    dcb->DCBlength = sizeof *dcb;
    sp = cfgetospeed(&t);
    for (i = 0; i < NSPEEDS; i++)
        if (speeds[i].speed == sp) dcb->BaudRate = speeds[i].baud;
    dcb->flags = 1; /* fBinary */
    switch (t.c_cflag & CSIZE) {
    case CS5: dcb->ByteSize = 5; break;
    case CS6: dcb->ByteSize = 6; break;
    case CS7: dcb->ByteSize = 7; break;
    default: dcb->ByteSize = 8; break;
    }
    if (t.c_cflag & PARENB) {
        dcb->flags |= 2; /* fParity */
#ifdef CMSPAR
        if (t.c_cflag & CMSPAR) dcb->Parity = (t.c_cflag & PARODD) ? 3 : 4;
        else
#endif
        dcb->Parity = (t.c_cflag & PARODD) ? 1 : 2;
    }
    dcb->StopBits = (t.c_cflag & CSTOPB) ? 2 : 0;
    if (ports[fd].have_line) {
        dcb->ByteSize = ports[fd].size;
        dcb->Parity = ports[fd].parity;
        dcb->StopBits = ports[fd].stop;
        dcb->flags = 1 | (dcb->Parity ? 2 : 0);
    }
    dcb->XonChar = 0x11;
    dcb->XoffChar = 0x13;
    return 1;
}

int SetCommState(void *h, DCB *dcb)
{
    int fd = fd_of(h);
    struct termios t;
    size_t i;
    if (fd < 0) return 0;
    if (!dcb) { errno = ERROR_INVALID_PARAMETER; return 0; }
    if (tcgetattr(fd, &t) < 0) { errno = ERROR_GEN_FAILURE; return 0; }
    for (i = 0; i < NSPEEDS && speeds[i].baud != dcb->BaudRate; i++)
        ;
    if (i == NSPEEDS || dcb->ByteSize < 5 || dcb->ByteSize > 8 || dcb->Parity > 4 || dcb->StopBits > 2) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    make_raw(&t);
    cfsetispeed(&t, speeds[i].speed);
    cfsetospeed(&t, speeds[i].speed);
    t.c_cflag &= ~(CSIZE | PARENB | PARODD | CSTOPB);
#ifdef CMSPAR
    t.c_cflag &= ~CMSPAR;
#endif
    t.c_cflag |= dcb->ByteSize == 5 ? CS5 : dcb->ByteSize == 6 ? CS6 : dcb->ByteSize == 7 ? CS7 : CS8;
    if (dcb->Parity == 1) t.c_cflag |= PARENB | PARODD;
    if (dcb->Parity == 2) t.c_cflag |= PARENB;
#ifdef CMSPAR
    if (dcb->Parity == 3) t.c_cflag |= PARENB | PARODD | CMSPAR;
    if (dcb->Parity == 4) t.c_cflag |= PARENB | CMSPAR;
#endif
    if (dcb->StopBits != 0) t.c_cflag |= CSTOPB;
    /* glibc reports EINVAL when the tty dropped parity/size bits (a pty does): accept that. */
    if (tcsetattr(fd, TCSANOW, &t) < 0 && errno != EINVAL) { errno = ERROR_GEN_FAILURE; return 0; }
    errno = 0;
    ports[fd].have_line = 1;
    ports[fd].size = dcb->ByteSize;
    ports[fd].parity = dcb->Parity;
    ports[fd].stop = dcb->StopBits;
    return 1;
}

int GetCommTimeouts(void *h, COMMTIMEOUTS *t)
{
    int fd = fd_of(h);
    if (fd < 0) return 0;
    if (!t) { errno = ERROR_INVALID_PARAMETER; return 0; }
    *t = ports[fd].to;
    return 1;
}

int SetCommTimeouts(void *h, COMMTIMEOUTS *t)
{
    int fd = fd_of(h);
    if (fd < 0) return 0;
    if (!t) { errno = ERROR_INVALID_PARAMETER; return 0; }
    ports[fd].to = *t;
    return 1;
}
