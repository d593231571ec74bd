/*
 * Stand-in for flash.dll (the Flash Player ActiveX host that LayeredFlashBox drives), built as libflash.so.
 * The Flash Player cannot be had here and is not rebuilt: this keeps each window's state (movie, playing,
 * current frame, properties, variables, zoom), reads the frame count of an uncompressed SWF, moves the ready
 * state to complete when a movie is put and reports it through the registered listener. Anything else (a
 * compressed SWF, another file, an empty stream, a missing file) stays at loading with no frames. It draws no
 * movie. Strings are UTF-16, as the library passes them. Only the entry points the library calls are here.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar;
typedef void (*Listener)(void *hwnd, void *lparam, void *notify);
typedef int (*ResourceHandler)(const wchar *path, void *stream, void *hwnd, void *lparam);

enum { READYSTATECHANGE = 1, PROGRESS = 2 };
enum { OK = 0, FAIL = (int)0x80004005 };
#define MAX_WINDOWS 64
#define MAX_VARIABLES 128

typedef struct { void *hwndFrom; uintptr_t idFrom; unsigned int code; } Header;
typedef struct { Header header; int value; } IntNotify;

typedef struct {
    int used, hwnd;
    Listener listener;
    intptr_t listenerParam;
    int readyState, totalFrames, frame, playing, fromStream;
    int quality, scaleMode, alignMode, backgroundColor, loop, menu, deviceFont, embedMovie, standardMenu, fullScreen;
    int zoom, panX, panY, zoomRect[4];
    wchar *movie, *wmode, *salign, *base, *scale, *bgcolor, *quality2, *swremote, *stacking, *flashvars, *scriptaccess, *moviedata, *returnValue;
    char context[256];
    int variables;
    wchar *names[MAX_VARIABLES], *values[MAX_VARIABLES];
} Window;

typedef struct { int refs, hwnd, layer; unsigned char *data; size_t size, capacity; } Stream;
typedef struct { unsigned int code; ResourceHandler handler; intptr_t param; } Registration;

static Window windows[MAX_WINDOWS];
static Registration registrations[MAX_WINDOWS];
static const wchar className[] = { 'F', 'l', 'a', 's', 'h', 'S', 't', 'u', 'b', 0 };
static int loadedCodes;

static size_t wlen(const wchar *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static wchar *wdup(const wchar *s)
{
    size_t n = wlen(s);
    wchar *copy = malloc((n + 1) * sizeof(wchar));
    if (n) memcpy(copy, s, n * sizeof(wchar));
    copy[n] = 0;
    return copy;
}

static int weq(const wchar *a, const wchar *b)
{
    size_t n = wlen(a);
    return n == wlen(b) && (n == 0 || memcmp(a, b, n * sizeof(wchar)) == 0);
}

/* UTF-16 to UTF-8, for fopen and number parsing. */
static void narrow(const wchar *s, char *out, size_t size)
{
    size_t n = 0;
    for (size_t i = 0; s && s[i]; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        int extra = c < 0x80 ? 0 : c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
        if (n + extra + 2 > size) break;
        static const unsigned char lead[] = { 0, 0xC0, 0xE0, 0xF0 };
        out[n++] = (char)(lead[extra] | (c >> (6 * extra)));
        for (int k = extra - 1; k >= 0; k--) out[n++] = (char)(0x80 | ((c >> (6 * k)) & 0x3F));
    }
    out[n] = 0;
}

static void setString(wchar **field, const wchar *value) { free(*field); *field = wdup(value); }

/* Copies a string out: with no buffer it tells the size in characters, terminator included. */
static int getString(const wchar *value, wchar *buffer, int *size)
{
    int n = (int)wlen(value);
    if (buffer && *size > 0) {
        int count = n < *size - 1 ? n : *size - 1;
        if (count) memcpy(buffer, value, count * sizeof(wchar));
        buffer[count] = 0;
    }
    *size = n + 1;
    return OK;
}

static Window *window(int hwnd)
{
    Window *free_slot = NULL;
    for (int i = 0; i < MAX_WINDOWS; i++) {
        if (windows[i].used && windows[i].hwnd == hwnd) return &windows[i];
        if (!windows[i].used && !free_slot) free_slot = &windows[i];
    }
    if (!free_slot) free_slot = &windows[0];
    memset(free_slot, 0, sizeof(Window));
    free_slot->used = 1;
    free_slot->hwnd = hwnd;
    free_slot->backgroundColor = -1;
    free_slot->zoom = 100;
    free_slot->loop = free_slot->menu = free_slot->playing = 1;
    return free_slot;
}

static void notify(Window *w, unsigned int code, int value)
{
    if (!w->listener) return;
    IntNotify n = { { (void *)(intptr_t)w->hwnd, 0, code }, value };
    w->listener((void *)(intptr_t)w->hwnd, (void *)w->listenerParam, &n);
}

/* The frame count of an uncompressed SWF ("FWS"): it follows the stage rectangle and the frame rate; -1 for anything else. */
static int swfFrames(const unsigned char *data, size_t size)
{
    if (size < 9 || memcmp(data, "FWS", 3) != 0) return -1;
    int bits = data[8] >> 3;
    size_t offset = 8 + (5 + 4 * bits + 7) / 8 + 2;
    return offset + 2 <= size ? data[offset] | data[offset + 1] << 8 : -1;
}

/* Only a movie that can be read completes; anything else stays at loading with no frames. */
static void loaded(Window *w, const unsigned char *data, size_t size)
{
    int frames = swfFrames(data, size);
    w->readyState = 0;
    w->frame = 0;
    w->totalFrames = frames < 0 ? 0 : frames;
    notify(w, READYSTATECHANGE, 0);
    if (frames < 0) return;
    notify(w, PROGRESS, 100);
    w->readyState = 4;
    notify(w, READYSTATECHANGE, 4);
}

static void loadPath(Window *w, const wchar *url)
{
    char path[1024];
    unsigned char header[64];
    narrow(url, path, sizeof path);
    const char *file = strncmp(path, "file:///", 8) == 0 ? path + 7 : path;
    FILE *f = fopen(file, "rb");
    size_t size = f ? fread(header, 1, sizeof header, f) : 0;
    if (f) fclose(f);
    w->fromStream = 0;
    loaded(w, header, size);
}

static int isRoot(const wchar *target) { return wlen(target) == 0 || (wlen(target) == 1 && target[0] == '/'); }

static int clampFrame(Window *w, int frame)
{
    if (frame < 0) return 0;
    return w->totalFrames > 0 && frame >= w->totalFrames ? w->totalFrames - 1 : frame;
}

/* Variables; a target's own frame and properties are kept as variables under "target#..." keys. */
static wchar **variable(Window *w, const wchar *name, int create)
{
    for (int i = 0; i < w->variables; i++)
        if (weq(w->names[i], name)) return &w->values[i];
    if (!create || w->variables == MAX_VARIABLES) return NULL;
    w->names[w->variables] = wdup(name);
    w->values[w->variables] = wdup(NULL);
    return &w->values[w->variables++];
}

static void targetKey(const wchar *target, const char *suffix, int index, wchar *key, size_t size)
{
    char tail[32];
    size_t n = 0;
    snprintf(tail, sizeof tail, "#%s%d", suffix, index);
    for (; target && target[n] && n + 1 < size; n++) key[n] = target[n];
    for (size_t i = 0; tail[i] && n + 1 < size; i++) key[n++] = (wchar)tail[i];
    key[n] = 0;
}

static void targetSet(Window *w, const wchar *target, const char *what, int index, const char *text)
{
    wchar key[256], value[64];
    size_t i = 0;
    targetKey(target, what, index, key, 256);
    for (; text[i] && i + 1 < 64; i++) value[i] = (wchar)text[i];
    value[i] = 0;
    setString(variable(w, key, 1), value);
}

static double targetNumber(Window *w, const wchar *target, const char *what, int index)
{
    wchar key[256];
    char text[64];
    targetKey(target, what, index, key, 256);
    wchar **value = variable(w, key, 0);
    narrow(value ? *value : NULL, text, sizeof text);
    return atof(text);
}

/* Code loading. */
unsigned int FPC_LoadRegisteredOCX(void) { return ++loadedCodes; }
unsigned int FPC_LoadOCXCodeFromMemory(void *code, unsigned int size) { return code && size ? ++loadedCodes : 0; }
int FPC_UnloadCode(unsigned int code)
{
    for (int i = 0; i < MAX_WINDOWS; i++)
        if (registrations[i].code == code) memset(&registrations[i], 0, sizeof(Registration));
    return code ? 1 : 0;
}
const wchar *FPC_GetClassNameW(unsigned int code) { return code ? className : NULL; }

int FPCSetEventListener(int hwnd, Listener listener, int param)
{
    Window *w = window(hwnd);
    w->listener = listener;
    w->listenerParam = param;
    return OK;
}

/* Each registration is kept on its own; LayeredFlashBox gives its own window as param. */
int FPC_AddOnLoadExternalResourceHandlerW(unsigned int code, ResourceHandler handler, int param)
{
    Registration *free_slot = NULL;
    for (int i = 0; i < MAX_WINDOWS; i++) {
        Registration *r = &registrations[i];
        if (r->code == code && r->param == param) free_slot = r;
        else if (!r->code && !free_slot) free_slot = r;
    }
    if (!code || !free_slot) return 0;
    Registration r = { code, handler, param };
    *free_slot = r;
    return (int)(free_slot - registrations) + 1;
}

/* The cookie is the registration's place, counted from 1. */
int FPC_RemoveOnLoadExternalResourceHandler(unsigned int code, int cookie)
{
    if (!code || cookie < 1 || cookie > MAX_WINDOWS || registrations[cookie - 1].code != code) return 0;
    memset(&registrations[cookie - 1], 0, sizeof(Registration));
    return 1;
}

/* The handler registered for a window. */
static Registration *registration(int hwnd)
{
    for (int i = 0; i < MAX_WINDOWS; i++)
        if (registrations[i].code && registrations[i].handler && registrations[i].param == hwnd) return &registrations[i];
    return NULL;
}

int FPC_GetAxHWND(int hwnd) { return hwnd; }
int FPC_PutStandardMenu(int hwnd, int value) { window(hwnd)->standardMenu = value; return OK; }
int FPC_GetStandardMenu(int hwnd, int *value) { *value = window(hwnd)->standardMenu; return OK; }
void FPC_SetContext(int hwnd, const char *context) { snprintf(window(hwnd)->context, 256, "%s", context ? context : ""); }
int FPC_IsFullScreenEnabled(int hwnd) { return window(hwnd)->fullScreen; }
int FPC_EnableFullScreen(int hwnd, int value) { window(hwnd)->fullScreen = value; return OK; }

/* Integer properties. */
#define INT_PROPERTY(Name, field) \
    int FPC_Put##Name(int hwnd, int value) { window(hwnd)->field = value; return OK; } \
    int FPC_Get##Name(int hwnd, int *value) { *value = window(hwnd)->field; return OK; }
INT_PROPERTY(Playing, playing)
INT_PROPERTY(Quality, quality)
INT_PROPERTY(ScaleMode, scaleMode)
INT_PROPERTY(AlignMode, alignMode)
INT_PROPERTY(BackgroundColor, backgroundColor)
INT_PROPERTY(Loop, loop)
INT_PROPERTY(Menu, menu)
INT_PROPERTY(DeviceFont, deviceFont)
INT_PROPERTY(EmbedMovie, embedMovie)
int FPC_PutFrameNum(int hwnd, int value) { Window *w = window(hwnd); w->frame = clampFrame(w, value); return OK; }
int FPC_GetFrameNum(int hwnd, int *value) { *value = window(hwnd)->frame; return OK; }
int FPC_GetReadyState(int hwnd, int *value) { *value = window(hwnd)->readyState; return OK; }
int FPC_GetTotalFrames(int hwnd, int *value) { *value = window(hwnd)->totalFrames; return OK; }

/* String properties. */
#define STRING_PROPERTY(Name, field) \
    int FPC_Put##Name##W(int hwnd, const wchar *value) { setString(&window(hwnd)->field, value); return OK; } \
    int FPC_Get##Name##W(int hwnd, wchar *buffer, int *size) { return getString(window(hwnd)->field, buffer, size); }
STRING_PROPERTY(WMode, wmode)
STRING_PROPERTY(SAlign, salign)
STRING_PROPERTY(Base, base)
STRING_PROPERTY(Scale, scale)
STRING_PROPERTY(BGColor, bgcolor)
STRING_PROPERTY(Quality2, quality2)
STRING_PROPERTY(SWRemote, swremote)
STRING_PROPERTY(Stacking, stacking)
STRING_PROPERTY(FlashVars, flashvars)
STRING_PROPERTY(AllowScriptAccess, scriptaccess)
STRING_PROPERTY(MovieData, moviedata)

int FPC_PutMovieW(int hwnd, const wchar *movie)
{
    Window *w = window(hwnd);
    setString(&w->movie, movie);
    if (wlen(movie)) loadPath(w, movie);
    return OK;
}
int FPC_GetMovieW(int hwnd, wchar *buffer, int *size) { return getString(window(hwnd)->movie, buffer, size); }

/* Playback. */
int FPC_Play(int hwnd) { window(hwnd)->playing = 1; return OK; }
int FPC_Stop(int hwnd) { window(hwnd)->playing = 0; return OK; }
int FPC_StopPlay(int hwnd) { window(hwnd)->playing = 0; return OK; }
int FPC_Back(int hwnd) { Window *w = window(hwnd); w->frame = clampFrame(w, w->frame - 1); w->playing = 0; return OK; }
int FPC_Forward(int hwnd) { Window *w = window(hwnd); w->frame = clampFrame(w, w->frame + 1); w->playing = 0; return OK; }
int FPC_Rewind(int hwnd) { Window *w = window(hwnd); w->frame = 0; w->playing = 0; return OK; }
int FPC_GotoFrame(int hwnd, int frame) { Window *w = window(hwnd); w->frame = clampFrame(w, frame); return OK; }
int FPC_CurrentFrame(int hwnd, int *frame) { *frame = window(hwnd)->frame; return OK; }
int FPC_IsPlaying(int hwnd, int *playing) { *playing = window(hwnd)->playing; return OK; }
int FPC_PercentLoaded(int hwnd, int *percent) { *percent = window(hwnd)->readyState == 4 ? 100 : 0; return OK; }
int FPC_FrameLoaded(int hwnd, int frame, int *isLoaded)
{
    Window *w = window(hwnd);
    *isLoaded = w->readyState == 4 && frame >= 0 && frame < w->totalFrames;
    return OK;
}
int FPC_FlashVersion(int hwnd, int *version) { *version = 0x00010000; return OK; }

int FPC_SetZoomRect(int hwnd, int left, int top, int right, int bottom)
{
    Window *w = window(hwnd);
    int rect[4] = { left, top, right, bottom };
    memcpy(w->zoomRect, rect, sizeof rect);
    return OK;
}
int FPC_Zoom(int hwnd, int factor) { Window *w = window(hwnd); w->zoom = factor == 0 ? 100 : w->zoom * factor / 100; return OK; }
int FPC_Pan(int hwnd, int x, int y, int mode) { Window *w = window(hwnd); w->panX += x; w->panY += y; return OK; }

/* Variables and targets. */
int FPC_SetVariable(int hwnd, const wchar *name, const wchar *value) { setString(variable(window(hwnd), name, 1), value); return OK; }
int FPC_GetVariableW(int hwnd, const wchar *name, wchar *buffer, int *size)
{
    wchar **value = variable(window(hwnd), name, 0);
    return value ? getString(*value, buffer, size) : FAIL;
}

int FPC_TGotoFrame(int hwnd, const wchar *target, int frame)
{
    Window *w = window(hwnd);
    char text[16];
    if (isRoot(target)) return FPC_GotoFrame(hwnd, frame);
    snprintf(text, sizeof text, "%d", frame);
    targetSet(w, target, "frame", 0, text);
    return OK;
}
int FPC_TCurrentFrame(int hwnd, const wchar *target, int *frame)
{
    Window *w = window(hwnd);
    *frame = isRoot(target) ? w->frame : (int)targetNumber(w, target, "frame", 0);
    return OK;
}
int FPC_TGotoLabel(int hwnd, const wchar *target, const wchar *label) { return FAIL; }
int FPC_TCurrentLabelW(int hwnd, const wchar *target, wchar *buffer, int *size) { return getString(NULL, buffer, size); }
int FPC_TPlay(int hwnd, const wchar *target) { if (isRoot(target)) window(hwnd)->playing = 1; else targetSet(window(hwnd), target, "playing", 0, "1"); return OK; }
int FPC_TStopPlay(int hwnd, const wchar *target) { if (isRoot(target)) window(hwnd)->playing = 0; else targetSet(window(hwnd), target, "playing", 0, "0"); return OK; }
int FPC_TCallFrame(int hwnd, const wchar *target, int frame) { return OK; }
int FPC_TCallLabel(int hwnd, const wchar *target, const wchar *label) { return OK; }

int FPC_TSetProperty(int hwnd, const wchar *target, int property, const wchar *value)
{
    wchar key[256];
    targetKey(target, "p", property, key, 256);
    setString(variable(window(hwnd), key, 1), value);
    return OK;
}
int FPC_TGetPropertyW(int hwnd, const wchar *target, int property, wchar *buffer, int *size)
{
    wchar key[256];
    targetKey(target, "p", property, key, 256);
    wchar **value = variable(window(hwnd), key, 0);
    return getString(value ? *value : NULL, buffer, size);
}
int FPC_TSetPropertyNum(int hwnd, const wchar *target, int property, double value)
{
    char text[64];
    snprintf(text, sizeof text, "%.17g", value);
    targetSet(window(hwnd), target, "p", property, text);
    return OK;
}
int FPC_TGetPropertyNum(int hwnd, const wchar *target, int property, double *value)
{
    *value = targetNumber(window(hwnd), target, "p", property);
    return OK;
}
int FPC_TGetPropertyAsNumber(int hwnd, const wchar *target, int property, double *value)
{
    return FPC_TGetPropertyNum(hwnd, target, property, value);
}

/* External calls: with no movie there is no function to call. */
int FPCCallFunctionBSTR(int hwnd, const wchar *request, void **response) { *response = NULL; return FAIL; }
int FPCSetReturnValueW(int hwnd, const wchar *value) { setString(&window(hwnd)->returnValue, value); return OK; }

/* Streams: a movie written to a stream is loaded when the last reference is released. */
static Stream *newStream(int hwnd, int layer)
{
    Stream *s = calloc(1, sizeof(Stream));
    s->refs = 1;
    s->hwnd = hwnd;
    s->layer = layer;
    return s;
}

int FPCPutMovieUsingStream(int hwnd, void **stream) { *stream = newStream(hwnd, 0); return OK; }
int FPCLoadMovieUsingStream(int hwnd, int layer, void **stream) { *stream = newStream(hwnd, layer); return OK; }
int FPC_IStream_AddRef(Stream *s) { return ++s->refs; }

int FPC_IStream_Write(Stream *s, const void *data, int size, unsigned int *written)
{
    if (s->size + size > s->capacity) {
        s->capacity = (s->size + size) * 2;
        s->data = realloc(s->data, s->capacity);
    }
    memcpy(s->data + s->size, data, size);
    s->size += size;
    *written = size;
    return OK;
}

int FPC_IStream_SetSize(Stream *s, unsigned int size)
{
    if (size > s->capacity) {
        s->capacity = size;
        s->data = realloc(s->data, size);
    }
    if (size > s->size) memset(s->data + s->size, 0, size - s->size);
    s->size = size;
    return OK;
}

int FPC_IStream_Release(Stream *s)
{
    int refs = --s->refs;
    if (refs > 0) return refs;
    if (s->hwnd && s->layer == 0) {
        Window *w = window(s->hwnd);
        setString(&w->movie, NULL);
        loaded(w, s->data, s->size);
        w->fromStream = 1;
    }
    free(s->data);
    free(s);
    return 0;
}

/* A relative movie loaded after a movie from a stream is asked of the resource handler. */
int FPC_LoadMovie(int hwnd, int layer, const wchar *url)
{
    Window *w = window(hwnd);
    Registration *r = registration(hwnd);
    int relative = 1;
    for (size_t i = 0; i < wlen(url); i++) if (url[i] == ':' || url[i] == '/') relative = 0;
    if (w->fromStream && relative && r) {
        Stream *s = newStream(0, layer);
        int handled = r->handler(url, s, (void *)(intptr_t)hwnd, (void *)r->param) == 0;
        if (handled && layer == 0) loaded(w, s->data, s->size);
        FPC_IStream_Release(s);
        return handled ? OK : FAIL;
    }
    if (layer == 0) FPC_PutMovieW(hwnd, url);
    return OK;
}
