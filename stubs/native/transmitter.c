/* Stand-in for a UST100 transmitter on its USB adapter: a Modbus RTU slave on a pty whose slave
 * side is linked at <link path>. Serves 0x42 (device model), 0x01, 0x03, 0x04 and 0x06 over 70
 * int16 holding registers loaded from a register file.
 * Usage: transmitter <link path> <register file> <model code> [unit address, default 1] */
#define _XOPEN_SOURCE 600
#define _DEFAULT_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

#define NREG 70
#define GAP_MS 20

static int16_t regs[NREG];
static const char *link_path;
static int master, unit = 1, model;

static void on_signal(int sig)
{
    (void)sig;
    unlink(link_path); /* like an unplugged adapter taking its port away */
    _exit(0);
}

static uint16_t crc16(const unsigned char *p, size_t n)
{
    uint16_t crc = 0xFFFF;
    int i;
    while (n--) {
        crc ^= *p++;
        for (i = 0; i < 8; i++) crc = (crc & 1) ? (crc >> 1) ^ 0xA001 : crc >> 1;
    }
    return crc;
}

static void load_registers(const char *path)
{
    FILE *f = fopen(path, "r");
    char line[1024];
    int n = 0;
    if (!f) { perror(path); exit(1); }
    while (fgets(line, sizeof line, f)) {
        char *p = line, *end;
        line[strcspn(line, "#")] = 0;
        for (;;) {
            long v = strtol(p, &end, 10);
            if (end == p) break;
            if (n < NREG) regs[n++] = (int16_t)v;
            p = end;
        }
    }
    fclose(f);
}

static void send_reply(unsigned char *r, size_t n) /* n excludes the CRC */
{
    uint16_t crc = crc16(r, n);
    r[n] = crc & 0xFF;
    r[n + 1] = crc >> 8;
    if (write(master, r, n + 2) < 0) perror("transmitter: write");
}

static void exception(unsigned char fc, unsigned char code)
{
    unsigned char r[5] = {(unsigned char)unit, (unsigned char)(fc | 0x80), code};
    send_reply(r, 3);
}

static void handle(const unsigned char *f, size_t len)
{
    unsigned char r[260];
    unsigned fc, a, c, i;
    if (len < 4 || crc16(f, len - 2) != (f[len - 2] | f[len - 1] << 8) || f[0] != unit) return;
    fc = f[1];
    a = f[2] << 8 | f[3];
    c = len >= 6 ? (unsigned)(f[4] << 8 | f[5]) : 0;
    r[0] = (unsigned char)unit;
    r[1] = (unsigned char)fc;
    switch (fc) {
    case 0x42:
        r[2] = (model >> 8) & 0xFF;
        r[3] = model & 0xFF;
        send_reply(r, 4);
        break;
    case 0x03:
    case 0x04:
        if (len != 8) { exception(fc, 3); break; }
        if (c == 0 || a + c > NREG) { exception(fc, 2); break; }
        r[2] = (unsigned char)(2 * c);
        for (i = 0; i < c; i++) {
            r[3 + 2 * i] = (uint16_t)regs[a + i] >> 8;
            r[4 + 2 * i] = (uint16_t)regs[a + i] & 0xFF;
        }
        send_reply(r, 3 + 2 * c);
        break;
    case 0x06:
        if (len != 8) { exception(fc, 3); break; }
        if (a >= NREG) { exception(fc, 2); break; }
        regs[a] = (int16_t)c;
        if (write(master, f, len) < 0) perror("transmitter: write");
        break;
    case 0x01:
        if (len != 8 || c == 0 || c > 2000) { exception(fc, 3); break; }
        if ((a + c - 1) / 16 >= NREG) { exception(fc, 2); break; }
        r[2] = (unsigned char)((c + 7) / 8);
        memset(r + 3, 0, r[2]);
        for (i = 0; i < c; i++)
            if ((uint16_t)regs[(a + i) / 16] >> ((a + i) % 16) & 1) r[3 + i / 8] |= 1 << (i % 8);
        send_reply(r, 3 + r[2]);
        break;
    default:
        exception(fc, 1);
    }
}

static size_t frame_length(const unsigned char *b, size_t n) /* 0 if not known yet */
{
    if (n < 2) return 0;
    switch (b[1]) {
    case 0x01: case 0x03: case 0x04: case 0x06: return 8;
    case 0x42: return 4;
    }
    return 0;
}

int main(int argc, char **argv)
{
    unsigned char buf[512];
    size_t len = 0;
    struct termios t;
    struct sigaction sa;
    const char *slave_name;
    int slave;

    if (argc < 4) {
        fprintf(stderr, "usage: %s <link path> <register file> <model code> [unit address]\n", argv[0]);
        return 2;
    }
    link_path = argv[1];
    load_registers(argv[2]);
    model = (int)strtol(argv[3], NULL, 0);
    if (argc > 4) unit = (int)strtol(argv[4], NULL, 0);

    master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) < 0 || unlockpt(master) < 0 || !(slave_name = ptsname(master))) {
        perror("transmitter: pty");
        return 1;
    }
    /* Keep a slave fd open so the master never sees EIO/HUP when the client closes the port. */
    slave = open(slave_name, O_RDWR | O_NOCTTY);
    if (slave < 0 || tcgetattr(slave, &t) < 0) { perror(slave_name); return 1; }
    cfmakeraw(&t);
    t.c_cflag |= CLOCAL | CREAD;
    cfsetispeed(&t, B38400);
    cfsetospeed(&t, B38400);
    tcsetattr(slave, TCSANOW, &t);

    memset(&sa, 0, sizeof sa);
    sa.sa_handler = on_signal;
    sigaction(SIGTERM, &sa, NULL);
    sigaction(SIGINT, &sa, NULL);
    sigaction(SIGHUP, &sa, NULL);

    unlink(link_path);
    if (symlink(slave_name, link_path) < 0) { perror(link_path); return 1; }
    printf("transmitter: %s linked at %s\n", slave_name, link_path);
    fflush(stdout);

    for (;;) {
        struct pollfd p = {master, POLLIN, 0};
        size_t need;
        int r = poll(&p, 1, len ? GAP_MS : -1);
        if (r < 0) {
            if (errno == EINTR) continue;
            perror("transmitter: poll");
            break;
        }
        if (r == 0) { /* silent gap: whatever arrived is one frame */
            handle(buf, len);
            len = 0;
            continue;
        }
        if (p.revents & POLLIN) {
            ssize_t k;
            if (len == 0) tcflush(slave, TCIFLUSH); /* a new request: drop replies nobody read */
            k = read(master, buf + len, sizeof buf - len);
            if (k < 0 && (errno == EINTR || errno == EAGAIN)) continue;
            if (k <= 0) { perror("transmitter: read"); break; }
            len += (size_t)k;
            while ((need = frame_length(buf, len)) && len >= need) {
                handle(buf, need);
                memmove(buf, buf + need, len - need);
                len -= need;
            }
            if (len == sizeof buf) len = 0; /* garbage overflow */
        } else if (p.revents & (POLLHUP | POLLERR)) {
            usleep(GAP_MS * 1000);
        }
    }
    unlink(link_path);
    return 1;
}
