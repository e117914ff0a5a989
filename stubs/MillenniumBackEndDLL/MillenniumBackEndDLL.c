/*
 * Stand-in for the CX5100/CX5500 device library (MillenniumBackEndDLL.dll), which cannot be had.
 * It is not the device: it keeps the device's settings in one file, DeviceSettings.xml, in the
 * folder the program runs from, starting from the model's default profile there, and answers
 * each call with the codes its C# caller reads.
 *
 * Environment variables:
 *   MILLENNIUM_STUB_MODEL     CX5100 (default), CX5500, or none for no device connected
 *   MILLENNIUM_STUB_PASSWORD  the admin password VerifyPassword accepts (default: admin)
 *   MILLENNIUM_STUB_UPDATE    1 simulates a software update: GetDeviceStatus reports downloading,
 *                             the percentage rising by 10 a poll, then done
 *
 * Build (Windows x64): x86_64-w64-mingw32-gcc -shared -O2 -o MillenniumBackEndDLL.dll MillenniumBackEndDLL.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define EXPORT __declspec(dllexport)

#define SETTINGS_FILE "DeviceSettings.xml"
#define DEBUG_LOG_FILE "DebugLog.txt"

/* Result codes, as the callers read them */
#define RESULT_SUCCESS 0
#define RESULT_NOT_CONNECTED (-1)
#define RESULT_FAILED 1                 /* pullFile, pullFileDebug, WriteDebugLogs */
#define RESULT_INCORRECT_KEY 2          /* CmdLib.FailedCMD_ERROR_INCORRECT_KEY */
#define PUSH_PARSER_ERROR 1             /* Constants.GENERATE_XML_ERROR_* */
#define PUSH_IO_ERROR 2
#define PUSH_UNSUPPORTED_HW 3
#define PUSH_SOFTUPDATE_IN_PROGRESS 6

/* MainWindow.UpdateStatus */
#define UPDATE_STATUS_INTIALIZING 0
#define UPDATE_STATUS_DOWNLOADING 3
#define UPDATE_STATUS_DONE 7

/* Polls answered so far during a simulated update */
static int update_polls = 0;

/* The model's name, or NULL when no device is connected. */
static const char *model_name(void)
{
    const char *model = getenv("MILLENNIUM_STUB_MODEL");
    if (model == NULL || *model == '\0')
        return "CX5100";
    if (_stricmp(model, "none") == 0)
        return NULL;
    if (_stricmp(model, "CX5500") == 0)
        return "CX5500";
    return "CX5100";
}

static int model_code(const char *model)
{
    return strcmp(model, "CX5500") == 0 ? 0x910A : 0x9105;
}

static int update_simulated(void)
{
    const char *update = getenv("MILLENNIUM_STUB_UPDATE");
    return update != NULL && strcmp(update, "1") == 0;
}

static int update_in_progress(void)
{
    return update_simulated() && update_polls <= 10;
}

/* The update state a poll reports: downloading from 0 to 100 %, then done once, then idle. */
static int update_status(int *percent)
{
    if (!update_simulated() || update_polls > 11)
    {
        *percent = 0;
        return UPDATE_STATUS_INTIALIZING;
    }
    if (update_polls == 11)
    {
        *percent = 100;
        return UPDATE_STATUS_DONE;
    }
    *percent = update_polls * 10;
    return UPDATE_STATUS_DOWNLOADING;
}

/* Reads a whole file into a NUL-terminated buffer the caller frees; NULL on failure. */
static char *read_file(const char *path)
{
    FILE *file = fopen(path, "rb");
    char *buffer;
    long size;

    if (file == NULL)
        return NULL;
    fseek(file, 0, SEEK_END);
    size = ftell(file);
    fseek(file, 0, SEEK_SET);
    buffer = malloc(size + 1);
    if (buffer == NULL || size < 0 || fread(buffer, 1, size, file) != (size_t)size)
    {
        free(buffer);
        fclose(file);
        return NULL;
    }
    buffer[size] = '\0';
    fclose(file);
    return buffer;
}

static int write_file(const char *path, const char *text)
{
    FILE *file = fopen(path, "wb");
    size_t length = strlen(text);
    int ok;

    if (file == NULL)
        return -1;
    ok = fwrite(text, 1, length, file) == length;
    return (fclose(file) == 0 && ok) ? 0 : -1;
}

/* The device's settings, starting from the model's default profile when it holds none yet. */
static char *read_settings(const char *model)
{
    char *settings = read_file(SETTINGS_FILE);
    char defaults[64];

    if (settings != NULL)
        return settings;
    snprintf(defaults, sizeof defaults, "%s_DefaultConfig.xml", model);
    settings = read_file(defaults);
    if (settings != NULL && write_file(SETTINGS_FILE, settings) != 0)
    {
        free(settings);
        return NULL;
    }
    return settings;
}

EXPORT int __stdcall GetDeviceStatus(int *status, int *percent, int *result, int *systemModel)
{
    const char *model = model_name();

    *result = 0;
    if (model == NULL)
    {
        *status = UPDATE_STATUS_INTIALIZING;
        *percent = 0;
        *systemModel = 0;
        return 1;
    }
    *status = update_status(percent);
    *systemModel = strcmp(model, "CX5500") == 0 ? 2 : 1;
    if (update_simulated())
        update_polls++;
    return 0;
}

EXPORT int __cdecl getDeviceType(void)
{
    const char *model = model_name();
    return model == NULL ? -1 : model_code(model);
}

EXPORT int __cdecl VerifyPassword(const char *password)
{
    const char *expected = getenv("MILLENNIUM_STUB_PASSWORD");

    if (model_name() == NULL)
        return RESULT_NOT_CONNECTED;
    if (expected == NULL || *expected == '\0')
        expected = "admin";
    return (password != NULL && strcmp(password, expected) == 0) ? RESULT_SUCCESS : RESULT_INCORRECT_KEY;
}

/* Stores the given settings file as the device's settings. */
EXPORT int __cdecl pushFile(const char *filename)
{
    const char *model = model_name();
    char *settings, *deviceType;
    int result;

    if (model == NULL)
        return RESULT_NOT_CONNECTED;
    if (update_in_progress())
        return PUSH_SOFTUPDATE_IN_PROGRESS;
    settings = read_file(filename);
    if (settings == NULL)
        return PUSH_IO_ERROR;

    deviceType = strstr(settings, "<DeviceType>");
    if (strstr(settings, "<CX5X>") == NULL || strstr(settings, "</CX5X>") == NULL)
        result = PUSH_PARSER_ERROR;
    else if (deviceType != NULL && strncmp(deviceType + strlen("<DeviceType>"), model, strlen(model)) != 0)
        result = PUSH_UNSUPPORTED_HW;
    else
        result = write_file(SETTINGS_FILE, settings) == 0 ? RESULT_SUCCESS : PUSH_IO_ERROR;
    free(settings);
    return result;
}

/* Writes the device's settings to the given path. */
EXPORT int __cdecl pullFile(const char *tempFileName)
{
    const char *model = model_name();
    char *settings;
    int result;

    if (model == NULL)
        return RESULT_NOT_CONNECTED;
    settings = read_settings(model);
    if (settings == NULL)
        return RESULT_FAILED;
    result = write_file(tempFileName, settings) == 0 ? RESULT_SUCCESS : RESULT_FAILED;
    free(settings);
    return result;
}

/*
 * Writes the diagnostics report to the given path: root CX5X, the device type, a DeviceStatus
 * section, then the sections of the settings the device holds.
 */
EXPORT int __cdecl pullFileDebug(const char *strFileName)
{
    const char *model = model_name();
    char *settings, *root, *body, *end, *found;
    int percent, status, ok;
    FILE *report;

    if (model == NULL)
        return RESULT_NOT_CONNECTED;
    settings = read_settings(model);
    if (settings == NULL)
        return RESULT_FAILED;

    /* The settings' sections stand between their DeviceType leaf and the last closing root tag. */
    root = strstr(settings, "<CX5X>");
    body = strstr(settings, "</DeviceType>");
    if (body != NULL)
        body += strlen("</DeviceType>");
    else if (root != NULL)
        body = root + strlen("<CX5X>");
    end = NULL;
    for (found = strstr(settings, "</CX5X>"); found != NULL; found = strstr(found + 1, "</CX5X>"))
        end = found;
    if (body == NULL || end == NULL || end < body)
    {
        free(settings);
        return RESULT_FAILED;
    }

    report = fopen(strFileName, "wb");
    if (report == NULL)
    {
        free(settings);
        return RESULT_FAILED;
    }
    status = update_status(&percent);
    fprintf(report, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<CX5X>\n  <DeviceType>%s</DeviceType>\n", model);
    fprintf(report, "  <DeviceStatus>\n    <Model>%s</Model>\n    <UsbProductId>0X%X</UsbProductId>\n", model, model_code(model));
    fprintf(report, "    <UpdateStatus>%d</UpdateStatus>\n    <UpdateProgress>%d%%</UpdateProgress>\n", status, percent);
    fprintf(report, "    <SettingsFile>%s</SettingsFile>\n  </DeviceStatus>", SETTINGS_FILE);
    fwrite(body, 1, (size_t)(end - body), report);
    ok = fprintf(report, "</CX5X>\n") > 0;
    ok = fclose(report) == 0 && ok;
    free(settings);
    return ok ? RESULT_SUCCESS : RESULT_FAILED;
}

/* Appends a line to DebugLog.txt. */
EXPORT int __cdecl WriteDebugLogs(void)
{
    const char *model = model_name();
    FILE *log;
    time_t now = time(NULL);
    char stamp[32];
    int percent, status, ok;

    if (model == NULL)
        return RESULT_NOT_CONNECTED;
    log = fopen(DEBUG_LOG_FILE, "a");
    if (log == NULL)
        return RESULT_FAILED;
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    status = update_status(&percent);
    ok = fprintf(log, "%s %s 0X%X update status %d, %d%%\n", stamp, model, model_code(model), status, percent) > 0;
    ok = fclose(log) == 0 && ok;
    return ok ? RESULT_SUCCESS : RESULT_FAILED;
}
