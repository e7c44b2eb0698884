/*
 * Stand-in for the Win32 calls the program makes to find and talk to the logger, which Linux
 * does not have: kernel32 CreateFileW, ReadFile and WriteFile, setupapi's device interface
 * enumeration and user32 RegisterDeviceNotificationW. Only those functions.
 *
 * The "present HID device interfaces" are the entries of the folder named by USB_HID_DIR, where
 * the simulated logger (stubs/logger) publishes its pseudo-terminal; a handle is a file
 * descriptor. Paths are taken as ASCII.
 *
 * Built as libwin32stub.so; Mono sends kernel32.dll to its internal table, so the library is
 * loaded with LD_PRELOAD, and found as libsetupapi.so and libuser32.so through LD_LIBRARY_PATH.
 */
#include <dirent.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef int BOOL;
typedef uint32_t DWORD;

#define GENERIC_READ  0x80000000u
#define GENERIC_WRITE 0x40000000u
#define MAX_DEVICES   16

typedef struct {
    DWORD cbSize;
    unsigned char InterfaceClassGuid[16];
    DWORD Flags;
    uintptr_t Reserved;             /* index of the device in the set */
} SP_DEVICE_INTERFACE_DATA;

typedef struct {
    int count;
    char path[MAX_DEVICES][512];
} DeviceSet;

void *SetupDiGetClassDevsW(const void *guid, const void *enumerator, void *parent, DWORD flags)
{
    DeviceSet *set = calloc(1, sizeof *set);
    const char *dir = getenv("USB_HID_DIR");
    DIR *folder = dir ? opendir(dir) : NULL;
    struct dirent *entry;

    while (folder && set->count < MAX_DEVICES && (entry = readdir(folder)))
        if (entry->d_name[0] != '.')
            snprintf(set->path[set->count++], sizeof set->path[0], "%s/%s", dir, entry->d_name);
    if (folder)
        closedir(folder);
    return set;
}

BOOL SetupDiEnumDeviceInterfaces(void *set, void *info, const void *guid, DWORD index,
                                 SP_DEVICE_INTERFACE_DATA *data)
{
    if (index >= (DWORD)((DeviceSet *)set)->count)
        return 0;
    data->Reserved = index;
    return 1;
}

/* Fills SP_DEVICE_INTERFACE_DETAIL_DATA_W: a DWORD cbSize, then the path in UTF-16. */
BOOL SetupDiGetDeviceInterfaceDetailW(void *set, SP_DEVICE_INTERFACE_DATA *data, void *detail,
                                      DWORD size, DWORD *required, void *info)
{
    const char *path = ((DeviceSet *)set)->path[data->Reserved];
    size_t length = strlen(path) + 1;
    DWORD needed = 4 + 2 * length;
    uint16_t *out = (uint16_t *)((char *)detail + 4);

    if (required)
        *required = needed;
    if (!detail || size < needed)
        return 0;
    for (size_t i = 0; i < length; i++)
        out[i] = (unsigned char)path[i];
    return 1;
}

BOOL SetupDiDestroyDeviceInfoList(void *set)
{
    free(set);
    return 1;
}

void *RegisterDeviceNotificationW(void *recipient, void *filter, DWORD flags)
{
    return (void *)1;
}

intptr_t CreateFileW(const uint16_t *name, DWORD access, DWORD share, void *security,
                     DWORD disposition, DWORD attributes, void *template_file)
{
    char path[512];
    size_t i;
    int mode = (access & GENERIC_READ) && (access & GENERIC_WRITE) ? O_RDWR
             : (access & GENERIC_WRITE) ? O_WRONLY : O_RDONLY;

    for (i = 0; name[i] && i < sizeof path - 1; i++)
        path[i] = (char)name[i];
    path[i] = 0;
    int fd = open(path, mode | O_NOCTTY);
    return fd < 0 ? -1 : fd;
}

BOOL WriteFile(intptr_t handle, const void *buffer, DWORD count, DWORD *written, void *overlapped)
{
    DWORD done = 0;
    while (done < count) {
        ssize_t n = write((int)handle, (const char *)buffer + done, count - done);
        if (n <= 0)
            break;
        done += n;
    }
    if (written)
        *written = done;
    return done == count;
}

BOOL ReadFile(intptr_t handle, void *buffer, DWORD count, DWORD *read_count, void *overlapped)
{
    DWORD done = 0;
    while (done < count) {
        ssize_t n = read((int)handle, (char *)buffer + done, count - done);
        if (n <= 0)
            break;
        done += n;
    }
    if (read_count)
        *read_count = done;
    return done == count;
}
