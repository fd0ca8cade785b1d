/*
 * Stand-in for the libVLC 1.x calls that Debian's libVLC 3 keeps only as empty calls: the message
 * log (libvlc_get/set_log_verbosity, libvlc_log_*) and the audio output devices
 * (libvlc_audio_output_device_count/longname/id). It hands on to the calls that do that work in
 * libVLC 3 (libvlc_log_set, libvlc_audio_output_device_list_get).
 *
 * Built as libvlc.so, linked against libvlc.so.5 (-lvlc), and put beside the tests and the example,
 * so that DllImport("libvlc") loads it first; every other libvlc_* name is found in libvlc.so.5
 * through it.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <vlc/libvlc.h>
#include <vlc/libvlc_renderer_discoverer.h>
#include <vlc/libvlc_media.h>
#include <vlc/libvlc_media_player.h>

/* libvlc_log_message_t of libVLC 1.x, as VlcLogMessage in EventArgs.cs lays it out. */
typedef struct
{
    unsigned sizeof_msg;
    int i_severity; /* 0 info, 1 error, 2 warning, 3 debug */
    const char *psz_type;
    const char *psz_name;
    const char *psz_header;
    const char *psz_message;
} log_message_t;

typedef struct message_t
{
    struct message_t *next;
    log_message_t msg;
} message_t;

typedef struct log_t
{
    struct log_t *next;
    libvlc_instance_t *instance;
    message_t *first, *last;
    unsigned count;
} log_t;

typedef struct
{
    log_t *log;
    message_t *next;
} log_iterator_t;

typedef struct verbosity_t
{
    struct verbosity_t *next;
    libvlc_instance_t *instance;
    unsigned level;
} verbosity_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static log_t *logs;
static verbosity_t *verbosities;

/* Called with the lock held. */
static verbosity_t *find_verbosity(const libvlc_instance_t *instance)
{
    verbosity_t *v;
    for (v = verbosities; v != NULL; v = v->next)
        if (v->instance == instance)
            return v;
    return NULL;
}

unsigned libvlc_get_log_verbosity(const libvlc_instance_t *instance)
{
    pthread_mutex_lock(&lock);
    verbosity_t *v = find_verbosity(instance);
    unsigned level = v != NULL ? v->level : 0;
    pthread_mutex_unlock(&lock);
    return level;
}

void libvlc_set_log_verbosity(libvlc_instance_t *instance, unsigned level)
{
    pthread_mutex_lock(&lock);
    verbosity_t *v = find_verbosity(instance);
    if (v == NULL && (v = calloc(1, sizeof(*v))) != NULL)
    {
        v->instance = instance;
        v->next = verbosities;
        verbosities = v;
    }
    if (v != NULL)
        v->level = level;
    pthread_mutex_unlock(&lock);
}

static char *copy(const char *s)
{
    return s != NULL ? strdup(s) : NULL;
}

/* libVLC 3's log callback: each open log of the instance gets the message. */
static void on_message(void *data, int level, const libvlc_log_t *ctx, const char *fmt, va_list args)
{
    libvlc_instance_t *instance = data;
    int severity;
    switch (level)
    {
        case LIBVLC_ERROR: severity = 1; break;
        case LIBVLC_WARNING: severity = 2; break;
        case LIBVLC_DEBUG: severity = 3; break;
        default: severity = 0; break;
    }

    const char *module, *file, *type, *header;
    unsigned line;
    uintptr_t id;
    char *text;
    libvlc_log_get_context(ctx, &module, &file, &line);
    libvlc_log_get_object(ctx, &type, &header, &id);
    if (vasprintf(&text, fmt, args) < 0)
        return;

    pthread_mutex_lock(&lock);
    verbosity_t *v = find_verbosity(instance);
    unsigned verbosity = v != NULL ? v->level : 0;
    /* Verbosity 0 keeps info and error messages, 1 adds warnings, 2 adds debug. */
    int kept = severity <= 1 || (severity == 2 && verbosity >= 1) || verbosity >= 2;
    for (log_t *log = logs; kept && log != NULL; log = log->next)
    {
        message_t *m;
        if (log->instance != instance || (m = calloc(1, sizeof(*m))) == NULL)
            continue;
        m->msg.sizeof_msg = sizeof(m->msg);
        m->msg.i_severity = severity;
        m->msg.psz_type = copy(type);
        m->msg.psz_name = copy(module);
        m->msg.psz_header = copy(header);
        m->msg.psz_message = copy(text);
        if (log->last != NULL)
            log->last->next = m;
        else
            log->first = m;
        log->last = m;
        log->count++;
    }
    pthread_mutex_unlock(&lock);
    free(text);
}

void *libvlc_log_open(libvlc_instance_t *instance)
{
    log_t *log = calloc(1, sizeof(*log));
    if (log == NULL)
        return NULL;
    log->instance = instance;

    pthread_mutex_lock(&lock);
    int first = 1;
    for (log_t *other = logs; other != NULL; other = other->next)
        if (other->instance == instance)
            first = 0;
    log->next = logs;
    logs = log;
    pthread_mutex_unlock(&lock);

    if (first)
        libvlc_log_set(instance, on_message, instance);
    return log;
}

/* Called with the lock held. */
static void clear(log_t *log)
{
    message_t *m = log->first;
    while (m != NULL)
    {
        message_t *next = m->next;
        free((char *)m->msg.psz_type);
        free((char *)m->msg.psz_name);
        free((char *)m->msg.psz_header);
        free((char *)m->msg.psz_message);
        free(m);
        m = next;
    }
    log->first = log->last = NULL;
    log->count = 0;
}

void libvlc_log_close(log_t *log)
{
    if (log == NULL)
        return;
    pthread_mutex_lock(&lock);
    int last = 1;
    for (log_t **p = &logs; *p != NULL; )
    {
        if (*p == log)
            *p = log->next;
        else
        {
            if ((*p)->instance == log->instance)
                last = 0;
            p = &(*p)->next;
        }
    }
    clear(log);
    pthread_mutex_unlock(&lock);

    if (last)
        libvlc_log_unset(log->instance);
    free(log);
}

unsigned libvlc_log_count(const log_t *log)
{
    pthread_mutex_lock(&lock);
    unsigned count = log != NULL ? log->count : 0;
    pthread_mutex_unlock(&lock);
    return count;
}

void libvlc_log_clear(log_t *log)
{
    if (log == NULL)
        return;
    pthread_mutex_lock(&lock);
    clear(log);
    pthread_mutex_unlock(&lock);
}

log_iterator_t *libvlc_log_get_iterator(log_t *log)
{
    log_iterator_t *iter;
    if (log == NULL || (iter = malloc(sizeof(*iter))) == NULL)
        return NULL;
    pthread_mutex_lock(&lock);
    iter->log = log;
    iter->next = log->first;
    pthread_mutex_unlock(&lock);
    return iter;
}

void libvlc_log_iterator_free(log_iterator_t *iter)
{
    free(iter);
}

int libvlc_log_iterator_has_next(const log_iterator_t *iter)
{
    pthread_mutex_lock(&lock);
    int has_next = iter != NULL && iter->next != NULL;
    pthread_mutex_unlock(&lock);
    return has_next;
}

/* Fills buffer with the next message; its strings stay valid until the log is cleared or closed. */
log_message_t *libvlc_log_iterator_next(log_iterator_t *iter, log_message_t *buffer)
{
    log_message_t *result = NULL;
    pthread_mutex_lock(&lock);
    if (iter != NULL && iter->next != NULL && buffer != NULL)
    {
        *buffer = iter->next->msg;
        iter->next = iter->next->next;
        result = buffer;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int libvlc_audio_output_device_count(libvlc_instance_t *instance, const char *aout)
{
    libvlc_audio_output_device_t *list = libvlc_audio_output_device_list_get(instance, aout);
    int count = 0;
    for (libvlc_audio_output_device_t *d = list; d != NULL; d = d->p_next)
        count++;
    if (list != NULL)
        libvlc_audio_output_device_list_release(list);
    return count;
}

/* A copy of the description or the id of the i-th device, or NULL past the end. */
static char *device_field(libvlc_instance_t *instance, const char *aout, int i, int description)
{
    libvlc_audio_output_device_t *list = libvlc_audio_output_device_list_get(instance, aout);
    libvlc_audio_output_device_t *d = list;
    for (; d != NULL && i > 0; i--)
        d = d->p_next;
    char *s = d != NULL && i == 0 ? copy(description ? d->psz_description : d->psz_device) : NULL;
    if (list != NULL)
        libvlc_audio_output_device_list_release(list);
    return s;
}

char *libvlc_audio_output_device_longname(libvlc_instance_t *instance, const char *aout, int i)
{
    return device_field(instance, aout, i, 1);
}

char *libvlc_audio_output_device_id(libvlc_instance_t *instance, const char *aout, int i)
{
    return device_field(instance, aout, i, 0);
}
