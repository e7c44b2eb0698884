/*
 * Simulated USB data logger: stands in for the real logger (a USB HID device), which is not on
 * this machine. It keeps the logger's memory in a plain text file (see the examples beside it),
 * opens a pseudo-terminal in raw mode and publishes it in the folder named by USB_HID_DIR under
 * a name holding the USB vendor and product id UsbHandle looks for. It answers every command of
 * FirmwareCommands with one 65-byte report, the command echoed in byte 1 (a command this logger
 * lacks gets another byte 1), takes the write commands without answering, and rewrites the
 * memory file after each of them.
 *
 * Usage: logger MEMORY_FILE
 */
#define _GNU_SOURCE
#include <fcntl.h>
#include <math.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define DEVICE_NAME "hid#vid_1209&pid_5a4c#"

/* The command bytes of CommandsCodes (src/CommandsCodes.cs). */
enum {
    GET_DEVICEID = 0x10, SET_DEVICEID, GET_DEVICETYPE, GET_FWVERSION, GET_PCBREVISION,
    GET_COMPANY, GET_SENSORTYPE, GET_SYSTEM_STATUS,
    GET_SETTINGS = 0x20, WRITE_SETTINGS, GET_LOCK_SETTINGS, WRITE_LOCK_SETTINGS, GET_TIMESTAMP,
    SET_CURRENTTIME, GET_CAPACITY,
    GET_BATTERY_PERCENTAGE = 0x30, GET_BATTERY_VALUE,
    GET_TEMPERATURES = 0x40, GET_TEMPERATURES2, GET_HUMIDITIES, GET_STATS,
    GET_TEMPERATUREREADING, ERASE_TEMPERATURE_MEMORY
};

/* DeviceType and DeviceSystemStates (src/DeviceEnums.cs), by value. */
static const char *TYPES[] = { "T8K", "TH30K", "TH20K", "T16K", "T_LCD", "T8K_DRYICE", "T8K_BT", "T8K_PT100" };
static const char *STATES[] = { "UNKNOWN", "BLANK", "READY", "STOPPED" };
enum { TH30K = 1, TH20K = 2, T8K_DRYICE = 5, T8K_PT100 = 7, READY = 2 };

#define WORDS 16384                 /* the largest reading memory, 32768 bytes */
#define NO_ALARM INT32_MIN

static struct {
    char id[13];                    /* empty: no id yet */
    int type, state, firmware[3], capacity, battery_percent;
    float battery_volts;
    char pcb[64], company[64], sensor[64], note1[16], note2[16];
    uint32_t serial;
    int measures, sampling, alarm_hh, alarm_h, alarm_l, alarm_ll, start_delay, fahrenheit;
    int multiuse, tz_offset, rechargeable, dataflow, second_sensor, stats;
    long clock_offset;              /* logger clock minus this machine's clock, in seconds */
    time_t start;
    int count;
    float temp[WORDS], humidity[WORDS], temp2[WORDS];
} mem;

static const char *memory_file;
static char link_path[600];

static int lookup(const char *value, const char **names, int n)
{
    for (int i = 0; i < n; i++)
        if (strcmp(value, names[i]) == 0)
            return i;
    return atoi(value);
}

static time_t parse_time(const char *value)
{
    struct tm tm = { 0 };
    strptime(value, "%Y-%m-%d %H:%M:%S", &tm);
    return timegm(&tm);
}

static const char *format_time(time_t t)
{
    static char text[32];
    strftime(text, sizeof text, "%Y-%m-%d %H:%M:%S", gmtime(&t));
    return text;
}

static int parse_alarm(const char *value)
{
    return strcmp(value, "off") == 0 ? NO_ALARM : atoi(value);
}

static void load(void)
{
    FILE *f = fopen(memory_file, "r");
    char line[256];
    if (!f) {
        perror(memory_file);
        exit(1);
    }
    memset(&mem, 0, sizeof mem);
    mem.capacity = -1;
    while (fgets(line, sizeof line, f)) {
        char *eq = strchr(line, '='), *key = line, *value;
        if (line[0] == '#' || !eq)
            continue;
        *eq = 0;
        value = eq + 1;
        key[strcspn(key, " \t")] = 0;
        value += strspn(value, " \t");
        value[strcspn(value, "\r\n")] = 0;

        if (!strcmp(key, "id")) snprintf(mem.id, sizeof mem.id, "%s", strcmp(value, "none") ? value : "");
        else if (!strcmp(key, "type")) mem.type = lookup(value, TYPES, 8);
        else if (!strcmp(key, "state")) mem.state = lookup(value, STATES, 4);
        else if (!strcmp(key, "firmware")) sscanf(value, "%d.%d.%d", &mem.firmware[0], &mem.firmware[1], &mem.firmware[2]);
        else if (!strcmp(key, "pcb")) snprintf(mem.pcb, sizeof mem.pcb, "%s", value);
        else if (!strcmp(key, "company")) snprintf(mem.company, sizeof mem.company, "%s", value);
        else if (!strcmp(key, "sensor")) snprintf(mem.sensor, sizeof mem.sensor, "%s", value);
        else if (!strcmp(key, "capacity")) mem.capacity = strcmp(value, "none") ? atoi(value) : -1;
        else if (!strcmp(key, "battery_percent")) mem.battery_percent = atoi(value);
        else if (!strcmp(key, "battery_volts")) mem.battery_volts = strtof(value, NULL);
        else if (!strcmp(key, "serial")) mem.serial = strtoul(value, NULL, 10);
        else if (!strcmp(key, "measures")) mem.measures = atoi(value);
        else if (!strcmp(key, "sampling")) mem.sampling = atoi(value);
        else if (!strcmp(key, "alarm_hh")) mem.alarm_hh = parse_alarm(value);
        else if (!strcmp(key, "alarm_h")) mem.alarm_h = parse_alarm(value);
        else if (!strcmp(key, "alarm_l")) mem.alarm_l = parse_alarm(value);
        else if (!strcmp(key, "alarm_ll")) mem.alarm_ll = parse_alarm(value);
        else if (!strcmp(key, "note1")) snprintf(mem.note1, sizeof mem.note1, "%s", value);
        else if (!strcmp(key, "note2")) snprintf(mem.note2, sizeof mem.note2, "%s", value);
        else if (!strcmp(key, "start_delay")) mem.start_delay = atoi(value);
        else if (!strcmp(key, "unit")) mem.fahrenheit = strcmp(value, "F") == 0;
        else if (!strcmp(key, "multiuse")) mem.multiuse = atoi(value);
        else if (!strcmp(key, "tz_offset")) mem.tz_offset = atoi(value);
        else if (!strcmp(key, "rechargeable")) mem.rechargeable = atoi(value);
        else if (!strcmp(key, "dataflow")) mem.dataflow = atoi(value);
        else if (!strcmp(key, "second_sensor")) mem.second_sensor = atoi(value);
        else if (!strcmp(key, "stats")) mem.stats = atoi(value);
        else if (!strcmp(key, "clock")) mem.clock_offset = (long)(parse_time(value) - time(NULL));
        else if (!strcmp(key, "start")) mem.start = parse_time(value);
        else if (!strcmp(key, "reading") && mem.count < WORDS) {
            /* °C, then %RH on a TH type, then the second sensor's °C where it has one */
            char *rest = value;
            mem.temp[mem.count] = strtof(rest, &rest);
            if (mem.type == TH30K || mem.type == TH20K) mem.humidity[mem.count] = strtof(rest, &rest);
            if (mem.second_sensor) mem.temp2[mem.count] = strtof(rest, &rest);
            mem.count++;
        }
    }
    fclose(f);
}

static void write_alarm(FILE *f, const char *key, int value)
{
    if (value == NO_ALARM) fprintf(f, "%s = off\n", key);
    else fprintf(f, "%s = %d\n", key, value);
}

static void save(void)
{
    FILE *f = fopen(memory_file, "w");
    if (!f) {
        perror(memory_file);
        return;
    }
    fprintf(f, "# Simulated logger memory (stubs/logger). Times are UTC; readings in degrees C.\n");
    fprintf(f, "id = %s\ntype = %s\nstate = %s\n", mem.id[0] ? mem.id : "none", TYPES[mem.type], STATES[mem.state]);
    fprintf(f, "firmware = %d.%d.%d\npcb = %s\ncompany = %s\nsensor = %s\n", mem.firmware[0], mem.firmware[1], mem.firmware[2], mem.pcb, mem.company, mem.sensor);
    if (mem.capacity < 0) fprintf(f, "capacity = none\n");
    else fprintf(f, "capacity = %d\n", mem.capacity);
    fprintf(f, "battery_percent = %d\nbattery_volts = %.2f\n", mem.battery_percent, mem.battery_volts);
    fprintf(f, "serial = %u\nmeasures = %d\nsampling = %d\n", mem.serial, mem.measures, mem.sampling);
    write_alarm(f, "alarm_hh", mem.alarm_hh);
    write_alarm(f, "alarm_h", mem.alarm_h);
    write_alarm(f, "alarm_l", mem.alarm_l);
    write_alarm(f, "alarm_ll", mem.alarm_ll);
    fprintf(f, "note1 = %s\nnote2 = %s\nstart_delay = %d\nunit = %s\nmultiuse = %d\ntz_offset = %d\n", mem.note1, mem.note2, mem.start_delay, mem.fahrenheit ? "F" : "C", mem.multiuse, mem.tz_offset);
    fprintf(f, "rechargeable = %d\ndataflow = %d\nsecond_sensor = %d\nstats = %d\n", mem.rechargeable, mem.dataflow, mem.second_sensor, mem.stats);
    fprintf(f, "clock = %s\n", format_time(time(NULL) + mem.clock_offset));
    fprintf(f, "start = %s\n", format_time(mem.start));
    for (int i = 0; i < mem.count; i++) {
        fprintf(f, "reading = %.2f", mem.temp[i]);
        if (mem.type == TH30K || mem.type == TH20K) fprintf(f, " %.2f", mem.humidity[i]);
        if (mem.second_sensor) fprintf(f, " %.2f", mem.temp2[i]);
        fprintf(f, "\n");
    }
    fclose(f);
}

/* The raw sensor word of a temperature, as Device decodes it for the logger's type. */
static uint16_t raw_temperature(float t)
{
    double value, r;
    switch (mem.type) {
    case TH30K: case TH20K:
        return (uint16_t)lround((t + 46.85) * 65536 / 175.72);
    case T8K_PT100:
        return (uint16_t)lround((t + 256) * 64);
    case T8K_DRYICE:
        r = exp(3892 / (t + 273.15) - 3892 / 298.15);
        value = 4096 * r / (47 + r);
        return (uint16_t)(((int)value << 4) | (int)((value - floor(value)) * 10));
    default:
        return (uint16_t)(lround(t * 16) & 0x1FFF);
    }
}

static uint16_t raw_humidity(float rh)
{
    return (uint16_t)lround((rh + 6) * 65536 / 125);
}

static void put16(unsigned char *p, unsigned v) { p[0] = v; p[1] = v >> 8; }
static void put32(unsigned char *p, uint32_t v) { put16(p, v & 0xFFFF); put16(p + 2, v >> 16); }
static int get16(const unsigned char *p) { return p[0] | p[1] << 8; }

/* One chunk of the reading memory: index in bytes 2-3 (chunks of 63 bytes), length in byte 4. */
static void memory_chunk(const unsigned char *in, unsigned char *out, int which)
{
    static unsigned char bytes[2 * WORDS];
    memset(bytes, 0xFF, sizeof bytes);
    for (int i = 0; i < mem.count; i++)
        put16(bytes + 2 * i, which == 0 ? raw_temperature(mem.temp[i])
                           : which == 1 ? raw_temperature(mem.temp2[i]) : raw_humidity(mem.humidity[i]));
    /* Where Device looks for the start time when the logger has no stats. */
    if (which == 0 && mem.count <= 8176) {
        put16(bytes + 2 * 8176, mem.start & 0xFFFF);
        put16(bytes + 2 * 8177, (uint32_t)mem.start >> 16);
    }
    int offset = 63 * get16(in + 2), length = in[4] > 63 ? 63 : in[4];
    for (int i = 0; i < length && offset + i < (int)sizeof bytes; i++)
        out[2 + i] = bytes[offset + i];
}

static void put_minmax(unsigned char *out, const float *values, int min_at, int max_at)
{
    int min = 0, max = 0;
    for (int i = 1; i < mem.count; i++) {
        if (values[i] < values[min]) min = i;
        if (values[i] > values[max]) max = i;
    }
    put16(out + min_at, values == mem.humidity ? raw_humidity(values[min]) : raw_temperature(values[min]));
    put16(out + max_at, values == mem.humidity ? raw_humidity(values[max]) : raw_temperature(values[max]));
}

/* The block DeviceStats reads; min and max are 0xFFFF while there are no readings. */
static void stats_block(unsigned char *out)
{
    memset(out + 2, 0xFF, 26);
    put32(out + 2, (uint32_t)mem.start);
    put16(out + 6, 0);
    put16(out + 8, mem.count);
    put16(out + 20, 0);
    if (mem.count == 0)
        return;
    put_minmax(out, mem.temp, 10, 12);
    if (mem.type == TH30K || mem.type == TH20K) put_minmax(out, mem.humidity, 14, 16);
    if (mem.second_sensor) put_minmax(out, mem.temp2, 22, 24);
}

static void put_alarm(unsigned char *out, int at, int at2, int value)
{
    if (mem.type == T8K_PT100) put16(out + at2, value == NO_ALARM ? 0x8000 : (uint16_t)value);
    else out[at] = value == NO_ALARM ? 0x80 : (unsigned char)value;
}

static int get_alarm(const unsigned char *in, int at, int at2)
{
    if (mem.type == T8K_PT100) return get16(in + at2) == 0x8000 ? NO_ALARM : (int16_t)get16(in + at2);
    return in[at] == 0x80 ? NO_ALARM : (signed char)in[at];
}

/* The settings report, laid out as DataloggerSettings reads it. */
static void settings_report(unsigned char *out)
{
    memset(out + 2, 0, 63);
    snprintf((char *)out + 3, 16, "%-15s", mem.note1);
    snprintf((char *)out + 18, 16, "%-15s", mem.note2);
    out[34] = out[35] = out[36] = out[37] = 0x80;
    put16(out + 52, 0x8000); put16(out + 54, 0x8000); put16(out + 56, 0x8000); put16(out + 58, 0x8000);
    put_alarm(out, 34, 52, mem.alarm_ll);
    put_alarm(out, 35, 54, mem.alarm_l);
    put_alarm(out, 36, 56, mem.alarm_h);
    put_alarm(out, 37, 58, mem.alarm_hh);
    put16(out + 39, mem.measures);
    put16(out + 41, mem.sampling);
    put32(out + 43, mem.serial);
    put16(out + 47, mem.start_delay);
    out[49] = mem.multiuse;
    out[50] = mem.fahrenheit;
    put16(out + 60, mem.tz_offset);
}

static void store_settings(const unsigned char *in)
{
    snprintf(mem.note1, sizeof mem.note1, "%.15s", (const char *)in + 3);
    snprintf(mem.note2, sizeof mem.note2, "%.15s", (const char *)in + 18);
    for (int i = 14; i >= 0 && mem.note1[i] == ' '; i--) mem.note1[i] = 0;
    for (int i = 14; i >= 0 && mem.note2[i] == ' '; i--) mem.note2[i] = 0;
    mem.alarm_ll = get_alarm(in, 34, 52);
    mem.alarm_l = get_alarm(in, 35, 54);
    mem.alarm_h = get_alarm(in, 36, 56);
    mem.alarm_hh = get_alarm(in, 37, 58);
    mem.measures = get16(in + 39);
    mem.sampling = get16(in + 41);
    mem.serial = get16(in + 43) | (uint32_t)get16(in + 45) << 16;
    mem.start_delay = get16(in + 47);
    mem.multiuse = in[49];
    mem.fahrenheit = in[50];
    mem.tz_offset = (int16_t)get16(in + 60);
    mem.state = READY;
}

static void put_text(unsigned char *out, const char *text)
{
    memset(out + 2, 0, 63);
    memcpy(out + 2, text, strnlen(text, 62));
}

/* Answers one request; returns 0 for the write commands, which get no answer. */
static int answer(const unsigned char *in, unsigned char *out)
{
    int lacks = 0;
    float volts = mem.battery_volts;
    memset(out, 0xFF, 65);
    out[0] = 0;
    out[1] = in[1];

    switch (in[1]) {
    case GET_DEVICEID:
        for (int i = 0; i < 12; i++)
            put16(out + 2 + 2 * i, mem.id[0] ? (unsigned char)mem.id[i] : 0xFFFF);
        break;
    case GET_DEVICETYPE: out[2] = mem.type; break;
    case GET_FWVERSION: out[2] = mem.firmware[0]; out[3] = mem.firmware[1]; out[4] = mem.firmware[2]; break;
    case GET_PCBREVISION: put_text(out, mem.pcb); break;
    case GET_COMPANY: put_text(out, mem.company); break;
    case GET_SENSORTYPE: put_text(out, mem.sensor); break;
    case GET_SYSTEM_STATUS: out[2] = mem.state; break;
    case GET_SETTINGS: settings_report(out); break;
    case GET_LOCK_SETTINGS: memset(out + 2, 0, 63); out[2] = mem.rechargeable; out[3] = mem.dataflow; break;
    case GET_TIMESTAMP: put32(out + 2, (uint32_t)(time(NULL) + mem.clock_offset)); break;
    case GET_CAPACITY: lacks = mem.capacity < 0; put16(out + 2, mem.capacity); break;
    case GET_BATTERY_PERCENTAGE: out[2] = mem.battery_percent; break;
    case GET_BATTERY_VALUE: memcpy(out + 2, &volts, 4); break;
    case GET_TEMPERATURES: memory_chunk(in, out, 0); break;
    case GET_TEMPERATURES2: lacks = !mem.second_sensor; memory_chunk(in, out, 1); break;
    case GET_HUMIDITIES: lacks = mem.type != TH30K && mem.type != TH20K; memory_chunk(in, out, 2); break;
    case GET_STATS: lacks = !mem.stats; stats_block(out); break;
    case GET_TEMPERATUREREADING: put16(out + 2, mem.count ? raw_temperature(mem.temp[mem.count - 1]) : 0xFFFF); break;

    case SET_DEVICEID:
        for (int i = 0; i < 12; i++) mem.id[i] = in[2 + 2 * i];
        mem.id[12] = 0;
        save();
        return 0;
    case WRITE_SETTINGS: store_settings(in); save(); return 0;
    case WRITE_LOCK_SETTINGS: mem.rechargeable = in[2] != 0; mem.dataflow = in[3] != 0; save(); return 0;
    case SET_CURRENTTIME:
        mem.clock_offset = (long)((uint32_t)(in[2] | in[3] << 8 | in[4] << 16 | (uint32_t)in[5] << 24) - time(NULL));
        save();
        return 0;
    case ERASE_TEMPERATURE_MEMORY: mem.count = 0; save(); return 0;
    default: lacks = 1;
    }
    if (lacks)
        out[1] = ~in[1];
    return 1;
}

static void stop(int signal_number)
{
    unlink(link_path);
    _exit(0);
}

static int transfer(int fd, unsigned char *buffer, int reading)
{
    int done = 0;
    while (done < 65) {
        ssize_t n = reading ? read(fd, buffer + done, 65 - done) : write(fd, buffer + done, 65 - done);
        if (n <= 0)
            return 0;
        done += n;
    }
    return 1;
}

int main(int argc, char **argv)
{
    const char *dir = getenv("USB_HID_DIR");
    unsigned char in[65], out[65];
    struct termios raw;

    if (argc != 2 || !dir) {
        fprintf(stderr, "usage: USB_HID_DIR=folder %s MEMORY_FILE\n", argv[0]);
        return 2;
    }
    memory_file = argv[1];
    load();

    int master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) || unlockpt(master)) {
        perror("pseudo-terminal");
        return 1;
    }
    /* The logger keeps its own end open, so the settings stay raw between the program's opens. */
    int slave = open(ptsname(master), O_RDWR | O_NOCTTY);
    tcgetattr(slave, &raw);
    cfmakeraw(&raw);
    tcsetattr(slave, TCSANOW, &raw);

    snprintf(link_path, sizeof link_path, "%s/" DEVICE_NAME "%d", dir, (int)getpid());
    if (symlink(ptsname(master), link_path)) {
        perror(link_path);
        return 1;
    }
    signal(SIGINT, stop);
    signal(SIGTERM, stop);
    printf("logger %s published as %s\n", memory_file, link_path);
    fflush(stdout);

    while (transfer(master, in, 1))
        if (answer(in, out))
            transfer(master, out, 0);
    stop(0);
    return 0;
}
