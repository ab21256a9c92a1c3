/* Stand-in for FTDI's FTD2XX.dll (D2XX driver API) as libFTD2XX.so: the "devices" are the lines
 * of the shared adapter list (see adapters.h). Only the calls the UST100 program and the
 * FTD2XX_NET stand-in use are provided; an adapter opened by serial number does real I/O on
 * the serial port (tty or pty) its line names. */
#define _DEFAULT_SOURCE
#include <stdint.h>
#include <fcntl.h>
#include <poll.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>
#include "adapters.h"

#define FT_OK 0
#define FT_INVALID_HANDLE 1
#define FT_DEVICE_NOT_FOUND 2
#define FT_DEVICE_NOT_OPENED 3
#define FT_IO_ERROR 4
#define FT_INVALID_ARGS 16
#define FT_OPEN_BY_SERIAL_NUMBER 1
#define FT_LIST_NUMBER_ONLY 0x80000000u

static struct adapter list[MAX_ADAPTERS];
static int count = -1;
static int opened[MAX_ADAPTERS];
static int fds[MAX_ADAPTERS];
static uint32_t read_timeout[MAX_ADAPTERS];

static void scan(void) { count = load_adapters(list, MAX_ADAPTERS); }

static struct adapter *get(uint32_t handle)
{
    if (count < 0) scan();
    if (handle < 1 || handle > (uint32_t)count || !opened[handle - 1]) return NULL;
    return &list[handle - 1];
}

static void copy32(char *dst, const char *src)
{
    if (!dst) return;
    strncpy(dst, src, 31);
    dst[31] = 0;
}

int FT_ListDevices(uint32_t *pvArg1, void *pvArg2, uint32_t dwFlags)
{
    (void)pvArg2;
    if (dwFlags != FT_LIST_NUMBER_ONLY || !pvArg1) return FT_INVALID_ARGS;
    scan();
    *pvArg1 = (uint32_t)count;
    return FT_OK;
}

int FT_Open(uint32_t index, uint32_t *handle)
{
    if (count < 0) scan();
    if (!handle) return FT_INVALID_ARGS;
    if (index >= (uint32_t)count) return FT_DEVICE_NOT_FOUND;
    opened[index] = 1;
    *handle = index + 1;
    return FT_OK;
}

int FT_Close(uint32_t handle)
{
    if (!get(handle)) return FT_INVALID_HANDLE;
    if (fds[handle - 1] > 0) close(fds[handle - 1]);
    fds[handle - 1] = 0;
    opened[handle - 1] = 0;
    return FT_OK;
}

/* Opens the adapter with this serial number and its port, in raw mode. */
int FT_OpenEx(const char *arg, uint32_t flags, uint32_t *handle)
{
    struct termios t;
    int i;
    if (!arg || !handle || flags != FT_OPEN_BY_SERIAL_NUMBER) return FT_INVALID_ARGS;
    scan();
    for (i = 0; i < count; i++) {
        if (strcmp(list[i].serial, arg) != 0) continue;
        fds[i] = open(list[i].port, O_RDWR | O_NOCTTY);
        if (fds[i] < 0) { fds[i] = 0; return FT_DEVICE_NOT_OPENED; }
        if (tcgetattr(fds[i], &t) == 0) {
            cfmakeraw(&t);
            t.c_cflag |= CLOCAL | CREAD;
            tcsetattr(fds[i], TCSANOW, &t);
        }
        tcflush(fds[i], TCIOFLUSH);
        opened[i] = 1;
        read_timeout[i] = 300;
        *handle = i + 1;
        return FT_OK;
    }
    return FT_DEVICE_NOT_FOUND;
}

static int port_of(uint32_t handle)
{
    return get(handle) ? fds[handle - 1] : 0;
}

int FT_SetDataCharacteristics(uint32_t handle, unsigned char wordLength, unsigned char stopBits, unsigned char parity)
{
    struct termios t;
    int fd = port_of(handle);
    if (fd <= 0) return FT_DEVICE_NOT_OPENED;
    if (tcgetattr(fd, &t) != 0) return FT_IO_ERROR;
    t.c_cflag &= ~(CSIZE | CSTOPB | PARENB | PARODD);
    t.c_cflag |= wordLength == 7 ? CS7 : CS8;
    if (stopBits == 2) t.c_cflag |= CSTOPB;
    if (parity == 1) t.c_cflag |= PARENB | PARODD;
    if (parity == 2) t.c_cflag |= PARENB;
    tcsetattr(fd, TCSANOW, &t); /* a pty keeps no parity or stop bits: not an error */
    return FT_OK;
}

int FT_SetBaudRate(uint32_t handle, uint32_t baud)
{
    struct termios t;
    int fd = port_of(handle);
    speed_t speed = baud == 9600 ? B9600 : baud == 19200 ? B19200 : baud == 57600 ? B57600 :
                    baud == 115200 ? B115200 : B38400;
    if (fd <= 0) return FT_DEVICE_NOT_OPENED;
    if (tcgetattr(fd, &t) != 0) return FT_IO_ERROR;
    cfsetispeed(&t, speed);
    cfsetospeed(&t, speed);
    return tcsetattr(fd, TCSANOW, &t) == 0 ? FT_OK : FT_IO_ERROR;
}

int FT_SetTimeouts(uint32_t handle, uint32_t readTimeout, uint32_t writeTimeout)
{
    (void)writeTimeout;
    if (port_of(handle) <= 0) return FT_DEVICE_NOT_OPENED;
    read_timeout[handle - 1] = readTimeout;
    return FT_OK;
}

int FT_SetLatencyTimer(uint32_t handle, unsigned char latency)
{
    (void)latency;
    return port_of(handle) > 0 ? FT_OK : FT_DEVICE_NOT_OPENED;
}

int FT_Write(uint32_t handle, const unsigned char *buf, uint32_t n, uint32_t *written)
{
    int fd = port_of(handle);
    uint32_t done = 0;
    if (fd <= 0) return FT_DEVICE_NOT_OPENED;
    while (done < n) {
        ssize_t w = write(fd, buf + done, n - done);
        if (w < 0) return FT_IO_ERROR;
        done += (uint32_t)w;
    }
    *written = done;
    return FT_OK;
}

/* Reads until n bytes arrived or the read timeout passed. */
int FT_Read(uint32_t handle, unsigned char *buf, uint32_t n, uint32_t *nRead)
{
    struct timespec ts;
    long long deadline;
    int fd = port_of(handle);
    uint32_t done = 0;
    if (fd <= 0) return FT_DEVICE_NOT_OPENED;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    deadline = ts.tv_sec * 1000LL + ts.tv_nsec / 1000000 + read_timeout[handle - 1];
    while (done < n) {
        struct pollfd p = { fd, POLLIN, 0 };
        long long left;
        ssize_t r;
        clock_gettime(CLOCK_MONOTONIC, &ts);
        left = deadline - (ts.tv_sec * 1000LL + ts.tv_nsec / 1000000);
        if (left <= 0 || poll(&p, 1, (int)left) <= 0) break;
        if (p.revents & (POLLERR | POLLHUP | POLLNVAL)) return FT_IO_ERROR;
        r = read(fd, buf + done, n - done);
        if (r <= 0) return FT_IO_ERROR;
        done += (uint32_t)r;
    }
    *nRead = done;
    return FT_OK;
}

int FT_EE_ReadEx(uint32_t handle, void *programData, char *manufacturer, char *manufacturerId,
                 char *description, char *serialNumber)
{
    struct adapter *a = get(handle);
    (void)programData; /* FT_PROGRAM_DATA is left untouched */
    if (!a) return FT_INVALID_HANDLE;
    copy32(manufacturer, a->manufacturer);
    copy32(manufacturerId, "FT");
    copy32(description, a->description);
    copy32(serialNumber, a->serial);
    return FT_OK;
}

int FT_EE_UASize(uint32_t handle, uint32_t *size)
{
    struct adapter *a = get(handle);
    if (!a) return FT_INVALID_HANDLE;
    if (!size) return FT_INVALID_ARGS;
    *size = a->ua_len;
    return FT_OK;
}

int FT_EE_UARead(uint32_t handle, unsigned char *buf, uint32_t bufSize, uint32_t *bytesRead)
{
    struct adapter *a = get(handle);
    uint32_t n;
    if (!a) return FT_INVALID_HANDLE;
    if (!buf || !bytesRead) return FT_INVALID_ARGS;
    n = bufSize < a->ua_len ? bufSize : a->ua_len;
    memcpy(buf, a->ua, n);
    *bytesRead = n;
    return FT_OK;
}
