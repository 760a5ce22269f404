/*
 * Stand-in for the native RTSP Live Server library (RtspLiveServer.dll), which is not to be had
 * here. It pulls and serves no media: it keeps the settings given to RLS_Init, a table of stream
 * names with their input addresses, the running state and the two callbacks, and with no clients
 * it calls neither callback.
 * Build: gcc -shared -fPIC -o libRtspLiveServer.so RtspLiveServer.c (RtspLiveServer.dll on Windows).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#ifdef _WIN32
#define RLS_API __declspec(dllexport)
#else
#define RLS_API
#endif

#define RLS_OK 0
#define RLS_FAIL (-1)
#define RLS_IP_LEN 16

typedef struct
{
    char ip[RLS_IP_LEN];
    uint16_t port;
    uint16_t status;
} RLS_CLIENT_INFO;

typedef void (*ClientOnOffCallBack)(RLS_CLIENT_INFO info);
typedef void (*ClientTickCallBack)(const char *streamName, uint32_t count);

typedef struct Media
{
    char *name;
    char *url;
    uint32_t videoBitrate;
    uint32_t audioBitrate;
    int autoDeleted;
    struct Media *next;
} Media;

static uint16_t serverPort;
static uint32_t serverPacketSize;
static char *serverUser;
static char *serverPassword;
static Media *medias;
static int initialized;
static int running;
static ClientOnOffCallBack onOffCallBack;
static ClientTickCallBack tickCallBack;

static char *copy(const char *s)
{
    return s ? strdup(s) : NULL;
}

/* The link that holds the stream of this name, or the empty link at the end of the table. */
static Media **find(const char *name)
{
    Media **m = &medias;
    while (*m && strcmp((*m)->name, name) != 0)
        m = &(*m)->next;
    return m;
}

static void removeAt(Media **m)
{
    Media *d = *m;
    *m = d->next;
    free(d->name);
    free(d->url);
    free(d);
}

RLS_API void RLS_SetClientOnOffCallBack(ClientOnOffCallBack cb)
{
    onOffCallBack = cb;
}

RLS_API void RLS_SetClientTickCallBack(ClientTickCallBack cb)
{
    tickCallBack = cb;
}

RLS_API int RLS_Init(uint16_t port, uint32_t packetSize, const char *username, const char *password)
{
    serverPort = port;
    serverPacketSize = packetSize;
    free(serverUser);
    free(serverPassword);
    serverUser = copy(username);
    serverPassword = copy(password);
    while (medias)
        removeAt(&medias);
    initialized = 1;
    return RLS_OK;
}

RLS_API int RLS_AddMedia2(const char *inputStreamURL, const char *streamName,
                          uint32_t videoBitrate, uint32_t audioBitrate, int autoDeleted)
{
    Media **end;
    if (!streamName || !*streamName || *(end = find(streamName)))
        return RLS_FAIL;
    *end = calloc(1, sizeof(Media));
    (*end)->name = strdup(streamName);
    (*end)->url = copy(inputStreamURL);
    (*end)->videoBitrate = videoBitrate;
    (*end)->audioBitrate = audioBitrate;
    (*end)->autoDeleted = autoDeleted;
    return RLS_OK;
}

RLS_API int RLS_AddMedia(const char *inputStreamURL, const char *streamName, int autoDeleted)
{
    return RLS_AddMedia2(inputStreamURL, streamName, 0, 0, autoDeleted);
}

RLS_API void RLS_RemoveMedia(const char *streamName)
{
    Media **m;
    if (streamName && *(m = find(streamName)))
        removeAt(m);
}

RLS_API int RLS_LookUp(const char *streamName)
{
    return streamName && *find(streamName) ? RLS_OK : RLS_FAIL;
}

RLS_API void RLS_Start(void)
{
    if (initialized)
        running = 1;
}

RLS_API int RLS_Status(void)
{
    return running ? RLS_OK : RLS_FAIL;
}

RLS_API void RLS_Stop(void)
{
    running = 0;
}
