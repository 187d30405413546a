/* Stand-in: the CAD host's C API (sds.dll, rx.dll) and the runtime allocator entries that the
 * module imports, as one library for Mono's dllmap (stubs/ObroTiaCAD.dll.config). It is no CAD
 * system: it keeps one drawing in memory, read from and written back to a plain ASCII DXF-style
 * file of group-code / value line pairs, and takes the user's answers from a line-based input.
 * Memory handed to the module comes from an arena below 4 GiB, since the module keeps pointers
 * in 4-byte slots (it was built for a 32-bit process). Strings are UTF-16, as the module's. */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#define RTNONE 5000
#define RTREAL 5001
#define RTPOINT 5002
#define RTSHORT 5003
#define RTANG 5004
#define RTSTR 5005
#define RTENAME 5006
#define RT3DPOINT 5009
#define RTLONG 5010
#define RTNORM 5100
#define RTERROR (-5001)
#define RTCAN (-5002)

typedef uint16_t wchar;

/* ---- memory: size-class free lists in an arena below 4 GiB ---- */

static uint8_t *arena, *arena_top;
static const size_t arena_size = 256u << 20;
static void *free_lists[32];

static int size_class(uint32_t n)
{
    int c = 4;
    while (((size_t)1 << c) < (size_t)n + 8) c++;
    return c;
}

void *new(uint32_t n)
{
    if (!arena) {
        arena = mmap((void *)0x10000000, arena_size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (arena == MAP_FAILED || (uintptr_t)arena + arena_size > 0xFFFFFFFFu) abort();
        arena_top = arena;
    }
    int c = size_class(n);
    uint8_t *block = free_lists[c];
    if (block) {
        free_lists[c] = *(void **)(block + 8);
    } else {
        if (arena_top + ((size_t)1 << c) > arena + arena_size) return NULL;
        block = arena_top;
        arena_top += (size_t)1 << c;
        *(uint32_t *)block = c;
    }
    memset(block + 8, 0, n);
    return block + 8;
}

void *new_array(uint32_t n) { return new(n); }

void delete(void *p)
{
    if (!p) return;
    uint8_t *block = (uint8_t *)p - 8;
    int c = *(uint32_t *)block;
    *(void **)p = free_lists[c];
    free_lists[c] = block;
}

/* The object release that the module's releaseModule calls. */
void wy(void *object) { delete(object); }

static uintptr_t cookie;
void *_encode_pointer(void *p)
{
    if (!cookie) cookie = ((uintptr_t)&cookie >> 4) | 1;
    return (void *)((uintptr_t)p ^ cookie);
}
void *_decode_pointer(void *p) { return _encode_pointer(p); }

#define LOW(p) ((uint32_t)(uintptr_t)(p))
#define PTR(v) ((void *)(uintptr_t)(v))

/* ---- strings ---- */

static wchar *wdup(const char *s)
{
    size_t n = strlen(s);
    wchar *w = new((uint32_t)(n + 1) * 2), *o = w;
    const unsigned char *u = (const unsigned char *)s;
    while (*u) {
        if (*u < 0x80) *o++ = *u++;
        else if ((*u & 0xE0) == 0xC0 && u[1]) { *o++ = ((u[0] & 0x1F) << 6) | (u[1] & 0x3F); u += 2; }
        else if ((*u & 0xF0) == 0xE0 && u[1] && u[2]) { *o++ = ((u[0] & 0x0F) << 12) | ((u[1] & 0x3F) << 6) | (u[2] & 0x3F); u += 3; }
        else *o++ = '?', u++;
    }
    *o = 0;
    return w;
}

static char *udup(const wchar *w)
{
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(n * 3 + 1), *o = s;
    for (; *w; w++) {
        if (*w < 0x80) *o++ = (char)*w;
        else if (*w < 0x800) { *o++ = 0xC0 | (*w >> 6); *o++ = 0x80 | (*w & 0x3F); }
        else { *o++ = 0xE0 | (*w >> 12); *o++ = 0x80 | ((*w >> 6) & 0x3F); *o++ = 0x80 | (*w & 0x3F); }
    }
    *o = 0;
    return s;
}

/* ---- the drawing ---- */

typedef struct { int code; char *value; } pair;
typedef struct { int deleted, count; pair *pairs; } record;

static record *records;
static int nrecords;
static pair *vars; /* a system variable: its name (code 9), then its value pair */
static int nvars;
static unsigned next_handle = 1;

static int is_table(const record *r)
{
    const char *t = r->pairs[0].value;
    return !strcmp(t, "LAYER") || !strcmp(t, "STYLE") || !strcmp(t, "BLOCK");
}

static const char *get(const record *r, int code)
{
    for (int i = 0; i < r->count; i++)
        if (r->pairs[i].code == code) return r->pairs[i].value;
    return NULL;
}

static void add_pair(record *r, int code, const char *value)
{
    r->pairs = realloc(r->pairs, sizeof(pair) * (r->count + 1));
    r->pairs[r->count].code = code;
    r->pairs[r->count++].value = strdup(value);
}

static void set_handle(record *r)
{
    char handle[16];
    if (get(r, 5)) return;
    snprintf(handle, sizeof handle, "%X", next_handle++);
    add_pair(r, 5, handle);
    pair added = r->pairs[r->count - 1];
    memmove(r->pairs + 2, r->pairs + 1, sizeof(pair) * (r->count - 2));
    r->pairs[1] = added;
}

static record *new_record(const char *type)
{
    records = realloc(records, sizeof(record) * (nrecords + 1));
    record *r = &records[nrecords++];
    memset(r, 0, sizeof *r);
    add_pair(r, 0, type);
    return r;
}

static void clear_drawing(void)
{
    for (int i = 0; i < nrecords; i++) {
        for (int k = 0; k < records[i].count; k++) free(records[i].pairs[k].value);
        free(records[i].pairs);
    }
    for (int k = 0; k < nvars; k++) free(vars[k].value);
    free(records), free(vars);
    records = NULL, vars = NULL, nrecords = nvars = 0, next_handle = 1;
}

static void parse(FILE *f)
{
    char code[64], value[4096];
    record *r = NULL;
    clear_drawing();
    while (fgets(code, sizeof code, f) && fgets(value, sizeof value, f)) {
        value[strcspn(value, "\r\n")] = 0;
        int c = atoi(code);
        if (c == 9 || (c != 0 && !r)) {
            vars = realloc(vars, sizeof(pair) * (nvars + 1));
            vars[nvars].code = c;
            vars[nvars++].value = strdup(value);
            r = NULL;
        } else if (c == 0) {
            r = strcmp(value, "EOF") && strcmp(value, "SECTION") && strcmp(value, "ENDSEC") ? new_record(value) : NULL;
        } else {
            add_pair(r, c, value);
            if (c == 5 && strtoul(value, NULL, 16) >= next_handle) next_handle = strtoul(value, NULL, 16) + 1;
        }
    }
    for (int i = 0; i < nrecords; i++)
        if (!is_table(&records[i])) set_handle(&records[i]);
}

static void write_records(FILE *f, int tables)
{
    for (int i = 0; i < nrecords; i++)
        if (!records[i].deleted && is_table(&records[i]) == tables)
            for (int k = 0; k < records[i].count; k++)
                fprintf(f, "%d\n%s\n", records[i].pairs[k].code, records[i].pairs[k].value);
}

/* Host side: load and save the drawing. */
int sdshost_open(const char *path)
{
    FILE *f = fopen(path, "r");
    if (!f) return RTERROR;
    parse(f);
    fclose(f);
    return RTNORM;
}

int sdshost_open_text(const char *text)
{
    FILE *f = fmemopen((void *)text, strlen(text), "r");
    parse(f);
    fclose(f);
    return RTNORM;
}

int sdshost_save(const char *path)
{
    FILE *f = fopen(path, "w");
    if (!f) return RTERROR;
    for (int k = 0; k < nvars; k++) fprintf(f, "%d\n%s\n", vars[k].code, vars[k].value);
    write_records(f, 1);
    write_records(f, 0);
    fprintf(f, "0\nEOF\n");
    return fclose(f) ? RTERROR : RTNORM;
}

/* ---- the user's command-line input ---- */

static FILE *input;
static int input_set;
static char *input_text;

/* A test hands the stand-in the user's answers as one text; NULL goes back to standard input. */
void sdshost_input(const char *text)
{
    if (input && input != stdin) fclose(input);
    free(input_text);
    input_text = text ? strdup(text) : NULL;
    input = !text ? stdin : *text ? fmemopen(input_text, strlen(input_text), "r") : NULL;
    input_set = 1;
}

/* Reads one line of input into buf without its line end; -1 at the end of input. */
int sdshost_readline(char *buf, int size)
{
    if (!input_set) input = stdin, input_set = 1;
    if (!input || !fgets(buf, size, input)) return -1;
    buf[strcspn(buf, "\r\n")] = 0;
    return (int)strlen(buf);
}

static void prompt(const wchar *text)
{
    if (!text) return;
    char *s = udup(text);
    printf("%s", s);
    fflush(stdout);
    free(s);
}

/* ---- result buffers ---- */

typedef struct {
    uint32_t rbnext;
    int16_t restype;
    int16_t pad;
    union { double rreal; double rpoint[3]; int16_t rint; uint32_t rstring; int32_t rlong; int32_t rlname[2]; } resval;
} resbuf;

enum { V_STR, V_POINT, V_REAL, V_SHORT, V_LONG, V_NAME };

static int value_kind(int code)
{
    if (code < 0) return V_NAME;
    if ((code >= 10 && code <= 18) || code == 210 || (code >= 110 && code <= 112) || (code >= 1010 && code <= 1013)) return V_POINT;
    if ((code >= 38 && code <= 59) || (code >= 140 && code <= 149) || (code >= 1040 && code <= 1042)) return V_REAL;
    if ((code >= 60 && code <= 79) || (code >= 170 && code <= 179) || (code >= 270 && code <= 289) || code == 1070) return V_SHORT;
    if ((code >= 90 && code <= 99) || code == 1071) return V_LONG;
    return V_STR;
}

int sds_relrb(resbuf *rb)
{
    while (rb) {
        resbuf *next = PTR(rb->rbnext);
        if ((rb->restype == RTSTR || (rb->restype < 5000 && value_kind(rb->restype) == V_STR)) && rb->resval.rstring)
            delete(PTR(rb->resval.rstring));
        delete(rb);
        rb = next;
    }
    return RTNORM;
}

static resbuf *record_chain(int index)
{
    record *r = &records[index];
    resbuf *head = new(sizeof(resbuf)), *tail = head;
    head->restype = -1;
    head->resval.rlname[0] = index + 1;
    for (int i = 0; i < r->count; i++) {
        pair *p = &r->pairs[i];
        resbuf *rb = new(sizeof(resbuf));
        rb->restype = (int16_t)p->code;
        switch (value_kind(p->code)) {
        case V_POINT:
            rb->resval.rpoint[0] = atof(p->value);
            for (int axis = 1; axis < 3 && i + 1 < r->count && r->pairs[i + 1].code == p->code + 10 * axis; axis++)
                rb->resval.rpoint[axis] = atof(r->pairs[++i].value);
            break;
        case V_REAL: rb->resval.rreal = atof(p->value); break;
        case V_SHORT: rb->resval.rint = (int16_t)atoi(p->value); break;
        case V_LONG: rb->resval.rlong = atoi(p->value); break;
        default: rb->resval.rstring = LOW(wdup(p->value)); break;
        }
        tail->rbnext = LOW(rb);
        tail = rb;
    }
    return head;
}

static void format_value(const resbuf *rb, int code, record *r)
{
    char text[64];
    switch (value_kind(code)) {
    case V_POINT:
        for (int axis = 0; axis < 3; axis++) {
            snprintf(text, sizeof text, "%.15g", rb->resval.rpoint[axis]);
            add_pair(r, code + 10 * axis, text);
        }
        return;
    case V_REAL: snprintf(text, sizeof text, "%.15g", rb->resval.rreal); break;
    case V_SHORT: snprintf(text, sizeof text, "%d", rb->resval.rint); break;
    case V_LONG: snprintf(text, sizeof text, "%d", rb->resval.rlong); break;
    case V_NAME: return;
    default: {
        char *s = udup(PTR(rb->resval.rstring));
        add_pair(r, code, s);
        free(s);
        return;
    }
    }
    add_pair(r, code, text);
}

static int valid(const int32_t *name)
{
    return name && name[0] > 0 && name[0] <= nrecords;
}

/* ---- entities ---- */

resbuf *sds_entget(const int32_t *name)
{
    if (!valid(name) || records[name[0] - 1].deleted) return NULL;
    return record_chain(name[0] - 1);
}

int sds_entmod(const resbuf *chain)
{
    if (!chain || chain->restype != -1 || !valid(chain->resval.rlname)) return RTERROR;
    record *r = &records[chain->resval.rlname[0] - 1];
    if (r->deleted) return RTERROR;
    for (int k = 0; k < r->count; k++) free(r->pairs[k].value);
    r->count = 0;
    for (const resbuf *rb = PTR(chain->rbnext); rb; rb = PTR(rb->rbnext)) format_value(rb, rb->restype, r);
    return RTNORM;
}

int sds_entdel(const int32_t *name)
{
    if (!valid(name) || is_table(&records[name[0] - 1])) return RTERROR;
    records[name[0] - 1].deleted = !records[name[0] - 1].deleted;
    return RTNORM;
}

int sds_entupd(const int32_t *name) { return valid(name) ? RTNORM : RTERROR; }

static int next_entity(int from)
{
    for (int i = from; i < nrecords; i++)
        if (!records[i].deleted && !is_table(&records[i])) return i;
    return -1;
}

int sds_entnext(const int32_t *name, int32_t *result)
{
    int i = next_entity(name && name[0] > 0 ? name[0] : 0);
    if (i < 0) return RTERROR;
    result[0] = i + 1, result[1] = 0;
    return RTNORM;
}

int sds_entlast(int32_t *result)
{
    for (int i = nrecords - 1; i >= 0; i--)
        if (!records[i].deleted && !is_table(&records[i])) {
            result[0] = i + 1, result[1] = 0;
            return RTNORM;
        }
    return RTERROR;
}

/* ---- selection sets ---- */

typedef struct { int used, count; int *items; } selection;
static selection sets[128];

static int wild_match(const char *pattern, const char *text)
{
    if (*pattern == '*') return wild_match(pattern + 1, text) || (*text && wild_match(pattern, text + 1));
    if (!*pattern) return !*text;
    return *text && toupper((unsigned char)*pattern) == toupper((unsigned char)*text) && wild_match(pattern + 1, text + 1);
}

static int matches(int index, const resbuf *filter)
{
    resbuf *chain = record_chain(index);
    int ok = 1;
    for (; filter && ok; filter = PTR(filter->rbnext)) {
        ok = 0;
        for (resbuf *rb = PTR(chain->rbnext); rb && !ok; rb = PTR(rb->rbnext)) {
            if (rb->restype != filter->restype) continue;
            switch (value_kind(rb->restype)) {
            case V_STR: {
                char *want = udup(PTR(filter->resval.rstring)), *have = udup(PTR(rb->resval.rstring));
                ok = wild_match(want, have);
                free(want), free(have);
                break;
            }
            case V_SHORT: ok = rb->resval.rint == filter->resval.rint; break;
            case V_LONG: ok = rb->resval.rlong == filter->resval.rlong; break;
            default: ok = !memcmp(&rb->resval, &filter->resval, sizeof rb->resval); break;
            }
        }
    }
    sds_relrb(chain);
    return ok;
}

int sds_ssget(const wchar *mode, const void *pt1, const void *pt2, const resbuf *filter, int32_t *ss)
{
    (void)pt1, (void)pt2;
    if (!mode || mode[0] != 'X' || mode[1]) return RTERROR;
    int id = 0;
    while (id < 128 && sets[id].used) id++;
    if (id == 128) return RTERROR;
    selection *s = &sets[id];
    s->count = 0;
    for (int i = next_entity(0); i >= 0; i = next_entity(i + 1))
        if (matches(i, filter)) {
            s->items = realloc(s->items, sizeof(int) * (s->count + 1));
            s->items[s->count++] = i + 1;
        }
    if (!s->count) return RTERROR;
    s->used = 1;
    ss[0] = id + 1, ss[1] = 0;
    return RTNORM;
}

static selection *find_set(const int32_t *ss)
{
    return ss && ss[0] > 0 && ss[0] <= 128 && sets[ss[0] - 1].used ? &sets[ss[0] - 1] : NULL;
}

int sds_sslength(const int32_t *ss, int32_t *length)
{
    selection *s = find_set(ss);
    if (!s) return RTERROR;
    *length = s->count;
    return RTNORM;
}

int sds_ssname(const int32_t *ss, int32_t i, int32_t *name)
{
    selection *s = find_set(ss);
    if (!s || i < 0 || i >= s->count) return RTERROR;
    name[0] = s->items[i], name[1] = 0;
    return RTNORM;
}

int sds_ssfree(const int32_t *ss)
{
    selection *s = find_set(ss);
    if (!s) return RTERROR;
    s->used = 0;
    return RTNORM;
}

/* ---- tables ---- */

static char table_name[16];
static int table_pos;

resbuf *sds_tblnext(const wchar *table, int rewind)
{
    char *name = udup(table);
    for (char *c = name; *c; c++) *c = (char)toupper((unsigned char)*c);
    if (rewind || strcmp(name, table_name)) table_pos = 0;
    snprintf(table_name, sizeof table_name, "%s", name);
    free(name);
    for (; table_pos < nrecords; table_pos++)
        if (!records[table_pos].deleted && !strcmp(records[table_pos].pairs[0].value, table_name))
            return record_chain(table_pos++);
    return NULL;
}

/* ---- system variables ---- */

static int find_var(const wchar *name)
{
    char *s = udup(name);
    int found = -1;
    for (int k = 0; k + 1 < nvars && found < 0; k++)
        if (vars[k].code == 9 && !strcasecmp(vars[k].value + (vars[k].value[0] == '$'), s)) found = k;
    free(s);
    return found;
}

int sds_getvar(const wchar *name, resbuf *result)
{
    int k = find_var(name);
    if (k < 0) return RTERROR;
    pair *v = &vars[k + 1];
    switch (value_kind(v->code)) {
    case V_POINT: {
        result->restype = RT3DPOINT;
        memset(result->resval.rpoint, 0, sizeof result->resval.rpoint);
        for (int axis = 0; axis < 3 && k + 1 + axis < nvars && vars[k + 1 + axis].code == v->code + 10 * axis; axis++)
            result->resval.rpoint[axis] = atof(vars[k + 1 + axis].value);
        break;
    }
    case V_REAL: result->restype = RTREAL, result->resval.rreal = atof(v->value); break;
    case V_SHORT: result->restype = RTSHORT, result->resval.rint = (int16_t)atoi(v->value); break;
    case V_LONG: result->restype = RTLONG, result->resval.rlong = atoi(v->value); break;
    default: result->restype = RTSTR, result->resval.rstring = LOW(wdup(v->value)); break;
    }
    return RTNORM;
}

int sds_setvar(const wchar *name, const resbuf *value)
{
    int code;
    switch (value->restype) {
    case RTREAL: case RTANG: code = 40; break;
    case RTSHORT: code = 70; break;
    case RTLONG: code = 90; break;
    case RTSTR: code = 1; break;
    default: return RTERROR;
    }
    int k = find_var(name);
    if (k >= 0 && value_kind(vars[k + 1].code) == value_kind(code)) code = vars[k + 1].code;
    if (k < 0) {
        char *s = udup(name);
        vars = realloc(vars, sizeof(pair) * (nvars + 2));
        vars[nvars].code = 9;
        vars[nvars].value = malloc(strlen(s) + 2);
        sprintf(vars[nvars].value, "$%s", s);
        vars[nvars + 1].value = NULL;
        free(s);
        k = nvars;
        nvars += 2;
    }
    record r = {0, 0, NULL};
    format_value(value, code, &r);
    free(vars[k + 1].value);
    vars[k + 1] = r.pairs[0];
    free(r.pairs);
    return RTNORM;
}

/* ---- the user ---- */

int sds_getpoint(const double *base, const wchar *message, double *result)
{
    char line[256];
    (void)base;
    for (;;) {
        prompt(message);
        if (sdshost_readline(line, sizeof line) < 0) return RTCAN;
        if (!line[0]) return RTNONE;
        double z = 0;
        if (sscanf(line, "%lf,%lf,%lf", &result[0], &result[1], &z) >= 2) {
            result[2] = z;
            return RTNORM;
        }
        printf("Punkt: x,y\n");
    }
}

int sds_entsel(const wchar *message, int32_t *name, double *point)
{
    char line[256];
    prompt(message);
    if (sdshost_readline(line, sizeof line) < 0) return RTCAN;
    if (!line[0]) return RTNONE;
    for (int i = next_entity(0); i >= 0; i = next_entity(i + 1)) {
        const char *handle = get(&records[i], 5);
        if (handle && !strcasecmp(handle, line)) {
            name[0] = i + 1, name[1] = 0;
            const char *x = get(&records[i], 10), *y = get(&records[i], 20);
            point[0] = x ? atof(x) : 0, point[1] = y ? atof(y) : 0, point[2] = 0;
            return RTNORM;
        }
    }
    return RTERROR;
}

int sds_alert(const wchar *message)
{
    prompt(message);
    printf("\n");
    return RTNORM;
}

int sds_sendmessage(const wchar *message) { return sds_alert(message); }

/* ---- commands: INSERT and TEXT ---- */

static const char *current_layer(void)
{
    for (int k = 0; k + 1 < nvars; k++)
        if (vars[k].code == 9 && !strcasecmp(vars[k].value, "$CLAYER")) return vars[k + 1].value;
    return "0";
}

static void add_point(record *r, const resbuf *rb)
{
    format_value(rb, 10, r);
}

static void add_real(record *r, int code, const resbuf *rb, double otherwise)
{
    char text[64];
    snprintf(text, sizeof text, "%.15g", rb && (rb->restype == RTREAL || rb->restype == RTANG) ? rb->resval.rreal : otherwise);
    add_pair(r, code, text);
}

static const resbuf *next_rb(const resbuf *rb) { return rb ? PTR(rb->rbnext) : NULL; }

int sds_command(const resbuf *args)
{
    if (!args || args->restype != RTSTR) return RTERROR;
    char *command = udup(PTR(args->resval.rstring));
    const resbuf *a = next_rb(args);
    int result = RTERROR;
    if (!strcasecmp(command, "INSERT") || !strcasecmp(command, "_INSERT")) {
        const resbuf *at = next_rb(a);
        if (a && a->restype == RTSTR && at && (at->restype == RTPOINT || at->restype == RT3DPOINT)) {
            /* "name=path" inserts the drawing at path as the block name. */
            char *name = udup(PTR(a->resval.rstring)), *path = strchr(name, '=');
            if (path) *path++ = 0;
            int known = 0;
            for (int i = 0; i < nrecords; i++)
                if (!records[i].deleted && !strcmp(records[i].pairs[0].value, "BLOCK") && get(&records[i], 2) && !strcasecmp(get(&records[i], 2), name)) known = 1;
            if (!known) {
                record *block = new_record("BLOCK");
                add_pair(block, 2, name);
                if (path) add_pair(block, 1, path);
            }
            record *r = new_record("INSERT");
            set_handle(r);
            add_pair(r, 8, current_layer());
            add_pair(r, 2, name);
            add_point(r, at);
            const resbuf *sx = next_rb(at), *sy = next_rb(sx), *rot = next_rb(sy);
            add_real(r, 41, sx, 1.0);
            add_real(r, 42, sy, sx && sx->restype == RTREAL ? sx->resval.rreal : 1.0);
            add_real(r, 50, rot, 0.0);
            free(name);
            result = RTNORM;
        }
    } else if (!strcasecmp(command, "TEXT") || !strcasecmp(command, "_TEXT")) {
        const resbuf *height = next_rb(a), *rot = next_rb(height), *text = next_rb(rot);
        if (a && (a->restype == RTPOINT || a->restype == RT3DPOINT) && text && text->restype == RTSTR) {
            record *r = new_record("TEXT");
            set_handle(r);
            add_pair(r, 8, current_layer());
            add_point(r, a);
            add_real(r, 40, height, 2.5);
            add_real(r, 50, rot, 0.0);
            char *s = udup(PTR(text->resval.rstring));
            add_pair(r, 1, s);
            free(s);
            result = RTNORM;
        }
    }
    if (result != RTNORM) printf("Nieznane polecenie lub argumenty: %s\n", command);
    free(command);
    return result;
}

/* ---- the command stack (rx.dll) ---- */

/* Counter at offset 4, entries at offset 8; an entry is the name's slot, then the function. */
typedef struct { uint32_t reserved; int32_t count; uint32_t entries; } command_stack;
typedef struct { uint32_t name, pad; uint64_t function; } command_entry;
static command_stack *stack;

void *odedRegCmds(uint32_t *result)
{
    if (!stack) {
        stack = new(sizeof *stack);
        stack->entries = LOW(new(64 * sizeof(command_entry)));
    }
    *result = LOW(stack);
    return result;
}
