/* Stand-in for the Arduino SPI flash programmer and its chip, which are not here: a 1 MiB NOR
 * flash with JEDEC ID EF4014, served on a Unix stream socket with the programmer's protocol.
 * Usage: flash-programmer SOCKET [IMAGE] */
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>

#define SIZE (1L << 20)
static unsigned char chip[SIZE];

static void serve(FILE *in, FILE *out)
{
    int cmd;
    while ((cmd = fgetc(in)) != EOF) {
        long a = 0, k;
        unsigned char data[128];
        if (fscanf(in, "%ld", &a) < 0 || fgetc(in) != '|')
            continue;
        switch (cmd) {
        case 'i':
            fputs("EF4014\n", out);
            break;
        case 'r':
            for (k = 0; k < 4096; k++)
                fputc(chip[(a + k) & (SIZE - 1)], out);
            break;
        case 'e':
            if (a < 0 || a >= SIZE) { fputs("ERR\n", out); break; }
            memset(chip + (a & ~4095L), 0xFF, 4096);
            fputs("OK\n", out);
            break;
        case 'w':
            if (fread(data, 1, 128, in) != 128)
                return;
            if (a < 0 || a + 128 > SIZE) { fputs("ERR\n", out); break; }
            for (k = 0; k < 128; k++)
                chip[a + k] &= data[k];
            fputs("OK\n", out);
            break;
        }
        fflush(out);
    }
}

int main(int argc, char **argv)
{
    struct sockaddr_un addr = { .sun_family = AF_UNIX };
    int srv = socket(AF_UNIX, SOCK_STREAM, 0), c;
    if (argc < 2) { fputs("usage: flash-programmer SOCKET [IMAGE]\n", stderr); return 2; }
    memset(chip, 0xFF, SIZE);
    if (argc > 2) {
        FILE *img = fopen(argv[2], "rb");
        if (!img) { perror(argv[2]); return 1; }
        fread(chip, 1, SIZE, img);
        fclose(img);
    }
    strncpy(addr.sun_path, argv[1], sizeof addr.sun_path - 1);
    unlink(argv[1]);
    if (bind(srv, (struct sockaddr *)&addr, sizeof addr) || listen(srv, 1)) { perror(argv[1]); return 1; }
    while ((c = accept(srv, NULL, NULL)) >= 0) {
        FILE *in = fdopen(c, "rb"), *out = fdopen(dup(c), "wb");
        serve(in, out);
        fclose(in);
        fclose(out);
    }
    return 0;
}
