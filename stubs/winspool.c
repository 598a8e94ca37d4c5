/*
 * Stand-in for the Windows print spooler (winspool.drv), for running LanneVan where Windows is
 * absent. It exports just the functions that the installer calls, with their Windows
 * signatures: strings are UTF-16, and errors go into errno, where Mono's SetLastError reads
 * them. Ports, drivers and printers are plain text files, one record a line with tab-separated
 * fields, in the folder that WINSPOOL_DIR names (the current folder without it); a folder with
 * no ports file holds LPT1:, COM1: and FILE:.
 * Build: gcc -shared -fPIC -o libwinspool.drv.so stubs/winspool.c
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR;
typedef uint32_t DWORD;
typedef int32_t BOOL;
typedef int32_t HRESULT;

#define MAX_RECORDS 256
#define MAX_LINE 1024

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_ALREADY_EXISTS 183
#define ERROR_UNKNOWN_PORT 1796
#define ERROR_UNKNOWN_PRINTER_DRIVER 1797
#define ERROR_INVALID_PRINTER_NAME 1801
#define ERROR_PRINTER_ALREADY_EXISTS 1802
#define ERROR_PRINTER_DRIVER_IN_USE 3001
#define HRESULT_FROM_WIN32(e) ((HRESULT)(0x80070000u | (e)))

#define PORT_MONITOR_NAME ",XcvMonitor Standard TCP/IP Port"

/* Windows' layouts, as the installer fills and reads them. */
typedef struct { WCHAR *pName; } PORT_INFO_1;

typedef struct {
    DWORD cVersion;
    WCHAR *pName, *pEnvironment, *pDriverPath, *pDataFile, *pConfigFile, *pHelpFile;
    WCHAR *pDependentFiles, *pMonitorName, *pDefaultDataType, *pszzPreviousNames;
    DWORD ftDriverDate[2];
    uint64_t dwlDriverVersion;
    WCHAR *pszMfgName, *pszOEMUrl, *pszHardwareID, *pszProvider;
} DRIVER_INFO_6;

typedef struct {
    WCHAR *pServerName, *pPrinterName, *pShareName, *pPortName, *pDriverName, *pComment;
    WCHAR *pLocation;
    void *pDevMode;
    WCHAR *pSepFile, *pPrintProcessor, *pDatatype, *pParameters;
    void *pSecurityDescriptor;
    DWORD Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
} PRINTER_INFO_2;

typedef struct {
    WCHAR sztPortName[64];
    DWORD dwVersion, dwProtocol, cbSize, dwReserved;
    WCHAR sztHostAddress[49];
    WCHAR sztSNMPCommunity[33];
    DWORD dwDoubleSpool;
    WCHAR sztQueue[33];
    WCHAR sztIPAddress[16];
    uint8_t Reserved[540];
    DWORD dwPortNumber, dwSNMPEnabled, dwSNMPDevIndex;
} PORT_DATA_1;

/* What OpenPrinterW hands out: the port monitor, or a printer by its name. */
typedef struct { int is_monitor; char name[MAX_LINE]; } HANDLE_DATA;

typedef struct { int count; char line[MAX_RECORDS][MAX_LINE]; } TABLE;

static void state_path(char *out, const char *file)
{
    const char *dir = getenv("WINSPOOL_DIR");
    snprintf(out, MAX_LINE, "%s/%s", dir ? dir : ".", file);
}

/* UTF-16 to UTF-8, for the characters of the Basic Multilingual Plane. */
static void to_utf8(const WCHAR *in, char *out, size_t size)
{
    size_t n = 0;
    for (; in && *in && n + 4 < size; in++) {
        if (*in < 0x80) {
            out[n++] = (char)*in;
        } else if (*in < 0x800) {
            out[n++] = (char)(0xC0 | (*in >> 6));
            out[n++] = (char)(0x80 | (*in & 0x3F));
        } else {
            out[n++] = (char)(0xE0 | (*in >> 12));
            out[n++] = (char)(0x80 | ((*in >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (*in & 0x3F));
        }
    }
    out[n] = '\0';
}

/* UTF-8 to UTF-16 at out, with its '\0'; returns the place after it. */
static WCHAR *to_utf16(const char *in, WCHAR *out)
{
    const unsigned char *s = (const unsigned char *)in;
    while (*s) {
        if (*s < 0x80) {
            *out++ = *s++;
        } else if (*s < 0xE0) {
            *out++ = (WCHAR)(((s[0] & 0x1F) << 6) | (s[1] & 0x3F));
            s += 2;
        } else {
            *out++ = (WCHAR)(((s[0] & 0x0F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F));
            s += 3;
        }
    }
    *out++ = 0;
    return out;
}

/* Bytes that to_utf16 writes for in. */
static size_t utf16_size(const char *in)
{
    size_t n = 1;
    for (; *in; in++)
        if ((*in & 0xC0) != 0x80)
            n++;
    return n * sizeof(WCHAR);
}

static void load(const char *file, TABLE *t)
{
    char path[MAX_LINE];
    FILE *f;
    state_path(path, file);
    t->count = 0;
    f = fopen(path, "r");
    if (!f) {
        if (strcmp(file, "ports.txt") == 0) {
            strcpy(t->line[t->count++], "LPT1:");
            strcpy(t->line[t->count++], "COM1:");
            strcpy(t->line[t->count++], "FILE:");
        }
        return;
    }
    while (t->count < MAX_RECORDS && fgets(t->line[t->count], MAX_LINE, f)) {
        t->line[t->count][strcspn(t->line[t->count], "\r\n")] = '\0';
        if (t->line[t->count][0])
            t->count++;
    }
    fclose(f);
}

/* Writes the records back; returns 0, or the error when the file cannot be written. */
static DWORD save(const char *file, const TABLE *t)
{
    char path[MAX_LINE];
    FILE *f;
    int i;
    state_path(path, file);
    f = fopen(path, "w");
    if (!f)
        return ERROR_FILE_NOT_FOUND;
    for (i = 0; i < t->count; i++)
        fprintf(f, "%s\n", t->line[i]);
    return fclose(f) == 0 ? 0 : ERROR_FILE_NOT_FOUND;
}

/* Field number column (from 0) of a record, into out. */
static void field(const char *record, int column, char *out)
{
    size_t len;
    while (column-- > 0 && (record = strchr(record, '\t')))
        record++;
    if (!record) {
        out[0] = '\0';
        return;
    }
    len = strcspn(record, "\t");
    memcpy(out, record, len);
    out[len] = '\0';
}

/* The first record whose field number column is value, or -1. */
static int find(const TABLE *t, int column, const char *value)
{
    char f[MAX_LINE];
    int i;
    for (i = 0; i < t->count; i++) {
        field(t->line[i], column, f);
        if (strcmp(f, value) == 0)
            return i;
    }
    return -1;
}

static void remove_record(TABLE *t, int i)
{
    memmove(t->line[i], t->line[i + 1], (size_t)(t->count - i - 1) * MAX_LINE);
    t->count--;
}

static BOOL fail(int error)
{
    errno = error;
    return 0;
}

/* Sets *pcbNeeded to the bytes of one structure a record followed by the records' names, and
   tells whether a buffer of cbBuf bytes at buf holds them. */
static int fits(const TABLE *t, size_t struct_size, const uint8_t *buf, DWORD cbBuf, DWORD *pcbNeeded)
{
    char name[MAX_LINE];
    size_t needed = t->count * struct_size;
    int i;
    for (i = 0; i < t->count; i++) {
        field(t->line[i], 0, name);
        needed += utf16_size(name);
    }
    *pcbNeeded = (DWORD)needed;
    return buf && cbBuf >= needed;
}

BOOL EnumPortsW(WCHAR *pName, DWORD Level, uint8_t *pPort, DWORD cbBuf, DWORD *pcbNeeded, DWORD *pcReturned)
{
    TABLE *ports = malloc(sizeof(TABLE));
    WCHAR *text;
    int i;
    (void)pName;
    *pcReturned = 0;
    if (Level != 1) {
        free(ports);
        return fail(ERROR_INVALID_LEVEL);
    }
    load("ports.txt", ports);
    if (!fits(ports, sizeof(PORT_INFO_1), pPort, cbBuf, pcbNeeded)) {
        free(ports);
        return fail(ERROR_INSUFFICIENT_BUFFER);
    }
    text = (WCHAR *)(pPort + ports->count * sizeof(PORT_INFO_1));
    for (i = 0; i < ports->count; i++) {
        char name[MAX_LINE];
        field(ports->line[i], 0, name);
        ((PORT_INFO_1 *)pPort)[i].pName = text;
        text = to_utf16(name, text);
    }
    *pcReturned = ports->count;
    free(ports);
    return 1;
}

BOOL OpenPrinterW(WCHAR *pPrinterName, void **phPrinter, void *pDefault)
{
    HANDLE_DATA *h = calloc(1, sizeof(HANDLE_DATA));
    TABLE *printers = malloc(sizeof(TABLE));
    (void)pDefault;
    to_utf8(pPrinterName, h->name, sizeof h->name);
    h->is_monitor = strcmp(h->name, PORT_MONITOR_NAME) == 0;
    load("printers.txt", printers);
    if (!h->is_monitor && find(printers, 0, h->name) < 0) {
        free(h);
        free(printers);
        *phPrinter = NULL;
        return fail(ERROR_INVALID_PRINTER_NAME);
    }
    free(printers);
    *phPrinter = h;
    return 1;
}

BOOL ClosePrinter(void *hPrinter)
{
    if (!hPrinter)
        return fail(ERROR_INVALID_HANDLE);
    free(hPrinter);
    return 1;
}

/* Whether address is four numbers from 0 to 255, joined by dots. */
static int is_ipv4(const char *address)
{
    int part, digits;
    for (part = 0; part < 4; part++) {
        int value = 0;
        for (digits = 0; *address >= '0' && *address <= '9'; digits++)
            value = value * 10 + (*address++ - '0');
        if (digits == 0 || digits > 3 || value > 255)
            return 0;
        if (part < 3 && *address++ != '.')
            return 0;
    }
    return *address == '\0';
}

BOOL XcvDataW(void *hXcv, const WCHAR *pszDataName, uint8_t *pInputData, DWORD cbInputData,
              uint8_t *pOutputData, DWORD cbOutputData, DWORD *pcbOutputNeeded, DWORD *pdwStatus)
{
    HANDLE_DATA *h = hXcv;
    char command[MAX_LINE], name[MAX_LINE], address[MAX_LINE];
    const PORT_DATA_1 *port = (const PORT_DATA_1 *)pInputData;
    TABLE *ports;
    (void)pOutputData;
    (void)cbOutputData;
    if (!h || !h->is_monitor)
        return fail(ERROR_INVALID_HANDLE);
    *pcbOutputNeeded = 0;
    to_utf8(pszDataName, command, sizeof command);
    if (strcmp(command, "AddPort") != 0 || !port || cbInputData < sizeof(PORT_DATA_1)) {
        *pdwStatus = ERROR_INVALID_PARAMETER;
        return 1;
    }
    to_utf8(port->sztPortName, name, sizeof name);
    to_utf8(port->sztHostAddress, address, sizeof address);
    ports = malloc(sizeof(TABLE));
    load("ports.txt", ports);
    /* A record is one line of tab-separated fields, so a name holds neither. */
    if (!name[0] || name[strcspn(name, "\t\r\n")] || !is_ipv4(address)) {
        *pdwStatus = ERROR_INVALID_PARAMETER;
    } else if (find(ports, 0, name) >= 0) {
        *pdwStatus = ERROR_ALREADY_EXISTS;
    } else if (ports->count == MAX_RECORDS) {
        *pdwStatus = ERROR_INVALID_PARAMETER;
    } else {
        snprintf(ports->line[ports->count++], MAX_LINE, "%s\t%s\t%u", name, address, port->dwPortNumber);
        *pdwStatus = save("ports.txt", ports);
    }
    free(ports);
    return 1;
}

HRESULT UploadPrinterDriverPackageW(const WCHAR *pszServer, const WCHAR *pszInfPath, const WCHAR *pszEnvironment,
                                    DWORD dwFlags, void *hwnd, WCHAR *pszDestInfPath, DWORD *pcchDestInfPath)
{
    char source[MAX_LINE], dest[MAX_LINE], store_name[MAX_LINE];
    const char *base;
    char buffer[4096];
    size_t n;
    FILE *in, *out;
    (void)pszServer;
    (void)pszEnvironment;
    (void)dwFlags;
    (void)hwnd;
    to_utf8(pszInfPath, source, sizeof source);
    base = strrchr(source, '/');
    snprintf(store_name, sizeof store_name, "store_%s", base ? base + 1 : source);
    state_path(dest, store_name);
    if (utf16_size(dest) > *pcchDestInfPath * sizeof(WCHAR)) {
        *pcchDestInfPath = (DWORD)(utf16_size(dest) / sizeof(WCHAR));
        return HRESULT_FROM_WIN32(ERROR_INSUFFICIENT_BUFFER);
    }
    in = fopen(source, "rb");
    if (!in)
        return HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND);
    out = fopen(dest, "wb");
    if (!out) {
        fclose(in);
        return HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND);
    }
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
        fwrite(buffer, 1, n, out);
    fclose(in);
    fclose(out);
    to_utf16(dest, pszDestInfPath);
    *pcchDestInfPath = (DWORD)(utf16_size(dest) / sizeof(WCHAR));
    return 0;
}

HRESULT InstallPrinterDriverFromPackageW(const WCHAR *pszServer, const WCHAR *pszInfPath, const WCHAR *pszDriverName,
                                         const WCHAR *pszEnvironment, DWORD dwFlags)
{
    char inf[MAX_LINE], driver[MAX_LINE], model[MAX_LINE + 2], line[MAX_LINE];
    unsigned major = 0, minor = 0, build = 0, revision = 0;
    int named = 0, i;
    DWORD error = 0;
    TABLE *drivers;
    FILE *f;
    (void)pszServer;
    (void)pszEnvironment;
    (void)dwFlags;
    to_utf8(pszInfPath, inf, sizeof inf);
    to_utf8(pszDriverName, driver, sizeof driver);
    f = fopen(inf, "r");
    if (!f)
        return HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND);
    /* A model line starts with the quoted name and an '='; DriverVer=date,a.b.c.d. */
    snprintf(model, sizeof model, "\"%s\"", driver);
    while (fgets(line, sizeof line, f)) {
        char *rest = line + strlen(model);
        if (strncmp(line, model, strlen(model)) == 0 && rest[strspn(rest, " \t")] == '=')
            named = 1;
        if (strncmp(line, "DriverVer", 9) == 0 && strchr(line, ','))
            sscanf(strchr(line, ',') + 1, "%u.%u.%u.%u", &major, &minor, &build, &revision);
    }
    fclose(f);
    if (!named || !driver[0])
        return HRESULT_FROM_WIN32(ERROR_UNKNOWN_PRINTER_DRIVER);
    drivers = malloc(sizeof(TABLE));
    load("drivers.txt", drivers);
    i = find(drivers, 0, driver);
    if (i < 0 && drivers->count < MAX_RECORDS)
        i = drivers->count++;
    if (i >= 0) {
        snprintf(drivers->line[i], MAX_LINE, "%s\t%llu\t%s", driver,
                 (unsigned long long)(((uint64_t)(major & 0xFFFF) << 48) | ((uint64_t)(minor & 0xFFFF) << 32) |
                                      ((uint64_t)(build & 0xFFFF) << 16) | (revision & 0xFFFF)), inf);
        error = save("drivers.txt", drivers);
    }
    free(drivers);
    return error ? HRESULT_FROM_WIN32(error) : 0;
}

BOOL EnumPrinterDriversW(WCHAR *pName, WCHAR *pEnvironment, DWORD Level, uint8_t *pDriverInfo, DWORD cbBuf,
                         DWORD *pcbNeeded, DWORD *pcReturned)
{
    TABLE *drivers = malloc(sizeof(TABLE));
    char name[MAX_LINE], version[MAX_LINE];
    WCHAR *text;
    int i;
    (void)pName;
    (void)pEnvironment;
    *pcReturned = 0;
    if (Level != 6) {
        free(drivers);
        return fail(ERROR_INVALID_LEVEL);
    }
    load("drivers.txt", drivers);
    if (!fits(drivers, sizeof(DRIVER_INFO_6), pDriverInfo, cbBuf, pcbNeeded)) {
        free(drivers);
        return fail(ERROR_INSUFFICIENT_BUFFER);
    }
    memset(pDriverInfo, 0, drivers->count * sizeof(DRIVER_INFO_6));
    text = (WCHAR *)(pDriverInfo + drivers->count * sizeof(DRIVER_INFO_6));
    for (i = 0; i < drivers->count; i++) {
        DRIVER_INFO_6 *info = &((DRIVER_INFO_6 *)pDriverInfo)[i];
        field(drivers->line[i], 0, name);
        field(drivers->line[i], 1, version);
        info->cVersion = 3;
        info->dwlDriverVersion = strtoull(version, NULL, 10);
        info->pName = text;
        text = to_utf16(name, text);
    }
    *pcReturned = drivers->count;
    free(drivers);
    return 1;
}

void *AddPrinterW(WCHAR *pName, DWORD Level, uint8_t *pPrinter)
{
    const PRINTER_INFO_2 *info = (const PRINTER_INFO_2 *)pPrinter;
    char printer[MAX_LINE], port[MAX_LINE], driver[MAX_LINE];
    TABLE *t = malloc(sizeof(TABLE));
    int error = 0;
    HANDLE_DATA *h;
    (void)pName;
    if (Level != 2 || !info) {
        free(t);
        fail(ERROR_INVALID_LEVEL);
        return NULL;
    }
    to_utf8(info->pPrinterName, printer, sizeof printer);
    to_utf8(info->pPortName, port, sizeof port);
    to_utf8(info->pDriverName, driver, sizeof driver);
    load("drivers.txt", t);
    if (find(t, 0, driver) < 0)
        error = ERROR_UNKNOWN_PRINTER_DRIVER;
    load("ports.txt", t);
    if (!error && find(t, 0, port) < 0)
        error = ERROR_UNKNOWN_PORT;
    load("printers.txt", t);
    if (!error && !printer[0])
        error = ERROR_INVALID_PRINTER_NAME;
    if (!error && find(t, 0, printer) >= 0)
        error = ERROR_PRINTER_ALREADY_EXISTS;
    if (!error && t->count == MAX_RECORDS)
        error = ERROR_INVALID_PARAMETER;
    if (error) {
        free(t);
        fail(error);
        return NULL;
    }
    snprintf(t->line[t->count++], MAX_LINE, "%s\t%s\t%s", printer, port, driver);
    error = save("printers.txt", t);
    free(t);
    if (error) {
        fail(error);
        return NULL;
    }
    h = calloc(1, sizeof(HANDLE_DATA));
    strcpy(h->name, printer);
    return h;
}

BOOL DeletePrinter(void *hPrinter)
{
    HANDLE_DATA *h = hPrinter;
    TABLE *printers;
    int i, error;
    if (!h || h->is_monitor)
        return fail(ERROR_INVALID_HANDLE);
    printers = malloc(sizeof(TABLE));
    load("printers.txt", printers);
    i = find(printers, 0, h->name);
    if (i < 0) {
        free(printers);
        return fail(ERROR_INVALID_PRINTER_NAME);
    }
    remove_record(printers, i);
    error = save("printers.txt", printers);
    free(printers);
    return error ? fail(error) : 1;
}

BOOL DeletePrinterDriverExW(WCHAR *pName, WCHAR *pEnvironment, WCHAR *pDriverName, DWORD dwDeleteFlag,
                            DWORD dwVersionFlag)
{
    char driver[MAX_LINE];
    TABLE *drivers = malloc(sizeof(TABLE));
    TABLE *printers = malloc(sizeof(TABLE));
    int i, error = 0;
    (void)pName;
    (void)pEnvironment;
    (void)dwDeleteFlag;
    (void)dwVersionFlag;
    to_utf8(pDriverName, driver, sizeof driver);
    load("drivers.txt", drivers);
    load("printers.txt", printers);
    i = find(drivers, 0, driver);
    if (i < 0)
        error = ERROR_UNKNOWN_PRINTER_DRIVER;
    else if (find(printers, 2, driver) >= 0)
        error = ERROR_PRINTER_DRIVER_IN_USE;
    else {
        remove_record(drivers, i);
        error = save("drivers.txt", drivers);
    }
    free(drivers);
    free(printers);
    return error ? fail(error) : 1;
}
