/*
 * Stand-in for tiffext.dll, the camera maker's native TIFF library, which can't be had here.
 * It exports the functions that TiffextDll (TiffextApi) declares and its callers use, written
 * on Debian's libtiff. The build compiles it into libtiffext.so, which Mono loads for
 * DllImport("tiffext.dll").
 *
 * It reads and writes only its own files: classic little-endian TIFFs with one RGB(A) image per
 * frame (frame 0 cover, frame 1 IR with temperatures, frame 2 visible). The camera data sits in
 * private tags of each frame's IFD (little-endian blobs):
 *   65000 signature "DYTTIFF" (ASCII)          65005 tiffIRFRAMEINFO up to the data pointer (72 bytes)
 *   65001 version 12001 (SHORT)                65006 temperatures, float row-major, top row first
 *   65002 imagetype of tiffFRAMEINFO (SHORT)   65007 IR objects: u16 count, then per object
 *   65003 tiffCOVERFRAMEINFO (7 x 1024 chars)        u8 type, char name[16], u16 bytes, payload
 *   65004 tiffGPSINFO (11 x 256 chars)         65008 tiffIMAGESHIFTINFO (28 bytes)
 * A reader looks for cover, GPS, IR and shift data in the current frame first, then in the first
 * frame that has them. Handles are small numbers, never reused; NULL, unknown and closed handles
 * make every call fail harmlessly (outputs zero-filled), so closing twice does no harm.
 */
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <tiffio.h>

enum { TAG_SIGNATURE = 65000, TAG_VERSION, TAG_IMAGETYPE, TAG_COVER, TAG_GPS, TAG_IRINFO,
       TAG_TEMPERATURE, TAG_IROBJS, TAG_SHIFT };
#define SIGNATURE "DYTTIFF"
#define VERSION 12001
#define POLYGON_SPOTS 512 /* Int16 values of a polygon at most: IR_OBJ_SPOTS in tiffextapi.cs */

/* The structures as TiffextApi marshals them: natural alignment, LP64. */
typedef struct {
    uint32_t imagewidth, imageheight;
    uint16_t compression, planarconfig, photometric, bitspersample, sampleperpixel;
    uint16_t pagenumber, pagenumber_total, imagetype;
} tiffFRAMEINFO;

typedef struct {
    char datetime[1024], scannote[1024], model[1024], make[1024];
    char cameraserialnumber[1024], firmwareversion[1024], softwareversion[1024];
} tiffCOVERFRAMEINFO;

typedef struct {
    char time[256], status[256], latitute[256], latitutens[256], longitute[256], longituteew[256];
    char speed[256], direction[256], date[256], polarvariable[256], altitude[256];
} tiffGPSINFO;

typedef struct {
    uint32_t temperaturewidth, temperatureheight;
    uint16_t temperature_bytes_pix, temperaturemethod, temperatureunit;
    float iremissivity, irreflecttemp;
    int32_t irdistance;
    float irrelativehumidity, irambienttemp, irfpatemp;
    int32_t temperatureparam1, temperatureparam2, temperatureparam3;
    int16_t temperaturezero;
    uint16_t iragc, irlut;
    float temperaturemax, temperaturemin;
    uint32_t temperaturedatabytes;
    void *temperaturedata;
} tiffIRFRAMEINFO;

typedef struct {
    uint16_t imageshiftbaseframe;
    int32_t imagechopx, imagechopy;
    uint32_t imagechopwidth, imagechopheight;
    int32_t imageshiftx, imageshifty;
} tiffIMAGESHIFTINFO;

/* IR objects: a header, then `bytes` of Int16 coordinates at offset 20. */
typedef struct { uint8_t type; char name[16]; uint16_t bytes; } IR_OBJ_HEADER;
typedef struct { IR_OBJ_HEADER h; int16_t c[2]; } IR_OBJ_SPOT;
typedef struct { IR_OBJ_HEADER h; int16_t c[4]; } IR_OBJ_BOX; /* line, rectangle, ellipse */
typedef struct { IR_OBJ_HEADER h; int16_t c[6]; } IR_OBJ_TRIANGLE;
typedef struct { IR_OBJ_HEADER h; int16_t c[POLYGON_SPOTS]; } IR_OBJ_POLYGON;

_Static_assert(sizeof(tiffFRAMEINFO) == 24, "tiffFRAMEINFO");
_Static_assert(sizeof(tiffCOVERFRAMEINFO) == 7168, "tiffCOVERFRAMEINFO");
_Static_assert(sizeof(tiffGPSINFO) == 2816, "tiffGPSINFO");
_Static_assert(sizeof(tiffIRFRAMEINFO) == 80 && offsetof(tiffIRFRAMEINFO, temperaturedata) == 72
               && offsetof(tiffIRFRAMEINFO, iremissivity) == 16
               && offsetof(tiffIRFRAMEINFO, temperaturemax) == 60, "tiffIRFRAMEINFO");
_Static_assert(sizeof(tiffIMAGESHIFTINFO) == 28, "tiffIMAGESHIFTINFO");
_Static_assert(sizeof(IR_OBJ_HEADER) == 20 && offsetof(IR_OBJ_HEADER, bytes) == 18, "IR_OBJ header");
_Static_assert(sizeof(IR_OBJ_SPOT) == 24 && sizeof(IR_OBJ_BOX) == 28 && sizeof(IR_OBJ_TRIANGLE) == 32,
               "IR_OBJ");

/* Numeric fields of the IR info and shift blobs: stored at their struct offsets, little-endian. */
typedef struct { uint8_t off, size; } field;
#define F(T, m) { offsetof(T, m), sizeof(((T *)0)->m) }
static const field irinfo_fields[] = {
    F(tiffIRFRAMEINFO, temperaturewidth), F(tiffIRFRAMEINFO, temperatureheight),
    F(tiffIRFRAMEINFO, temperature_bytes_pix), F(tiffIRFRAMEINFO, temperaturemethod),
    F(tiffIRFRAMEINFO, temperatureunit), F(tiffIRFRAMEINFO, iremissivity), F(tiffIRFRAMEINFO, irreflecttemp),
    F(tiffIRFRAMEINFO, irdistance), F(tiffIRFRAMEINFO, irrelativehumidity), F(tiffIRFRAMEINFO, irambienttemp),
    F(tiffIRFRAMEINFO, irfpatemp), F(tiffIRFRAMEINFO, temperatureparam1), F(tiffIRFRAMEINFO, temperatureparam2),
    F(tiffIRFRAMEINFO, temperatureparam3), F(tiffIRFRAMEINFO, temperaturezero), F(tiffIRFRAMEINFO, iragc),
    F(tiffIRFRAMEINFO, irlut), F(tiffIRFRAMEINFO, temperaturemax), F(tiffIRFRAMEINFO, temperaturemin),
    F(tiffIRFRAMEINFO, temperaturedatabytes) };
static const field shift_fields[] = {
    F(tiffIMAGESHIFTINFO, imageshiftbaseframe), F(tiffIMAGESHIFTINFO, imagechopx),
    F(tiffIMAGESHIFTINFO, imagechopy), F(tiffIMAGESHIFTINFO, imagechopwidth),
    F(tiffIMAGESHIFTINFO, imagechopheight), F(tiffIMAGESHIFTINFO, imageshiftx),
    F(tiffIMAGESHIFTINFO, imageshifty) };
#define NFIELDS(a) (int)(sizeof a / sizeof a[0])
#define IRINFO_BYTES offsetof(tiffIRFRAMEINFO, temperaturedata)

static void to_le(uint8_t *dst, const void *src, const field *f, int n)
{
    for (int i = 0; i < n; i++) {
        uint32_t v = 0;
        if (f[i].size == 2) { uint16_t s; memcpy(&s, (const char *)src + f[i].off, 2); v = s; }
        else memcpy(&v, (const char *)src + f[i].off, 4);
        for (int k = 0; k < f[i].size; k++) dst[f[i].off + k] = (uint8_t)(v >> 8 * k);
    }
}

static void from_le(void *dst, const uint8_t *src, const field *f, int n)
{
    for (int i = 0; i < n; i++) {
        uint32_t v = 0;
        for (int k = 0; k < f[i].size; k++) v |= (uint32_t)src[f[i].off + k] << 8 * k;
        if (f[i].size == 2) { uint16_t s = (uint16_t)v; memcpy((char *)dst + f[i].off, &s, 2); }
        else memcpy((char *)dst + f[i].off, &v, 4);
    }
}

/* Per-frame data: the image and the private-tag blobs as stored on disk. */
enum { B_COVER, B_GPS, B_IRINFO, B_TEMPERATURE, B_IROBJS, B_SHIFT, NBLOB };
static const uint32_t blob_tag[NBLOB] = { TAG_COVER, TAG_GPS, TAG_IRINFO, TAG_TEMPERATURE, TAG_IROBJS, TAG_SHIFT };
typedef struct { void *p; uint32_t n; } blob; /* n in bytes */

typedef struct {
    tiffFRAMEINFO info;
    uint32_t w, h;
    uint32_t *rgba; /* R | G << 8 | B << 16 | A << 24, top row first */
    blob b[NBLOB];
} frame;

typedef struct {
    int writing;
    TIFF *tif;         /* write mode: the open file */
    int signature;     /* read: frame 0 has it; write: setTIFFTag was called */
    uint16_t version;  /* read: frame 0's version; write: set by setVersion */
    frame *f;          /* read: every frame; write: f[0] is the frame being filled */
    uint16_t nf, cur;
    void **objs;       /* the last readIRObjs result */
    char *objmem;
} handle;

static void set_blob(blob *b, const void *p, uint32_t n)
{
    free(b->p);
    b->p = malloc(n ? n : 1);
    b->n = b->p ? n : 0;
    if (b->p) memcpy(b->p, p, n);
}

static void free_frame(frame *f)
{
    free(f->rgba);
    for (int i = 0; i < NBLOB; i++) free(f->b[i].p);
    memset(f, 0, sizeof *f);
}

/* ---- handles ---- */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static handle **table;
static size_t ntable;

static void *add_handle(handle *h)
{
    void *id = NULL;
    pthread_mutex_lock(&lock);
    handle **t = realloc(table, (ntable + 1) * sizeof *t);
    if (t) { table = t; table[ntable++] = h; id = (void *)(uintptr_t)ntable; }
    pthread_mutex_unlock(&lock);
    return id;
}

static handle *take(void *id, int remove)
{
    uintptr_t i = (uintptr_t)id;
    handle *h = NULL;
    pthread_mutex_lock(&lock);
    if (i >= 1 && i <= ntable) { h = table[i - 1]; if (remove) table[i - 1] = NULL; }
    pthread_mutex_unlock(&lock);
    return h;
}

static handle *get(void *id, int writing)
{
    handle *h = take(id, 0);
    return h && h->writing == writing ? h : NULL;
}

/* Read mode: the current frame's data, else the first frame that has it. */
static frame *find(handle *h, int b)
{
    if (h->f[h->cur].b[b].p) return &h->f[h->cur];
    for (int i = 0; i < h->nf; i++)
        if (h->f[i].b[b].p) return &h->f[i];
    return NULL;
}

/* ---- private tags ---- */
static const TIFFFieldInfo fields[] = {
    { TAG_SIGNATURE, TIFF_VARIABLE, TIFF_VARIABLE, TIFF_ASCII, FIELD_CUSTOM, 1, 0, "DytSignature" },
    { TAG_VERSION, 1, 1, TIFF_SHORT, FIELD_CUSTOM, 1, 0, "DytVersion" },
    { TAG_IMAGETYPE, 1, 1, TIFF_SHORT, FIELD_CUSTOM, 1, 0, "DytImageType" },
    { TAG_COVER, TIFF_VARIABLE2, TIFF_VARIABLE2, TIFF_UNDEFINED, FIELD_CUSTOM, 1, 1, "DytCover" },
    { TAG_GPS, TIFF_VARIABLE2, TIFF_VARIABLE2, TIFF_UNDEFINED, FIELD_CUSTOM, 1, 1, "DytGPS" },
    { TAG_IRINFO, TIFF_VARIABLE2, TIFF_VARIABLE2, TIFF_UNDEFINED, FIELD_CUSTOM, 1, 1, "DytIRInfo" },
    { TAG_TEMPERATURE, TIFF_VARIABLE2, TIFF_VARIABLE2, TIFF_FLOAT, FIELD_CUSTOM, 1, 1, "DytTemperature" },
    { TAG_IROBJS, TIFF_VARIABLE2, TIFF_VARIABLE2, TIFF_UNDEFINED, FIELD_CUSTOM, 1, 1, "DytIRObjs" },
    { TAG_SHIFT, TIFF_VARIABLE2, TIFF_VARIABLE2, TIFF_UNDEFINED, FIELD_CUSTOM, 1, 1, "DytShift" },
};
static TIFFExtendProc parent_extender;

static void extender(TIFF *t)
{
    TIFFMergeFieldInfo(t, fields, sizeof fields / sizeof fields[0]);
    if (parent_extender) parent_extender(t);
}

static void initialize(void) { parent_extender = TIFFSetTagExtender(extender); }

void _XTIFFInitialize(void)
{
    static pthread_once_t once = PTHREAD_ONCE_INIT;
    pthread_once(&once, initialize);
}

/* ---- open and close ---- */
static void read_frame(TIFF *t, frame *f)
{
    uint16_t v, p0, p1;
    uint32_t n;
    void *p;
    TIFFGetField(t, TIFFTAG_IMAGEWIDTH, &f->w);
    TIFFGetField(t, TIFFTAG_IMAGELENGTH, &f->h);
    f->info.imagewidth = f->w;
    f->info.imageheight = f->h;
    TIFFGetFieldDefaulted(t, TIFFTAG_COMPRESSION, &f->info.compression);
    TIFFGetFieldDefaulted(t, TIFFTAG_PLANARCONFIG, &f->info.planarconfig);
    TIFFGetField(t, TIFFTAG_PHOTOMETRIC, &f->info.photometric);
    TIFFGetFieldDefaulted(t, TIFFTAG_BITSPERSAMPLE, &f->info.bitspersample);
    TIFFGetFieldDefaulted(t, TIFFTAG_SAMPLESPERPIXEL, &f->info.sampleperpixel);
    if (TIFFGetField(t, TIFFTAG_PAGENUMBER, &p0, &p1)) { f->info.pagenumber = p0; f->info.pagenumber_total = p1; }
    if (TIFFGetField(t, TAG_IMAGETYPE, &v)) f->info.imagetype = v;
    for (int i = 0; i < NBLOB; i++)
        if (TIFFGetField(t, blob_tag[i], &n, &p) && p)
            set_blob(&f->b[i], p, i == B_TEMPERATURE ? n * 4 : n);
    size_t pixels = (size_t)f->w * f->h;
    f->rgba = pixels ? malloc(pixels * 4) : NULL;
    if (f->rgba && !TIFFReadRGBAImageOriented(t, f->w, f->h, f->rgba, ORIENTATION_TOPLEFT, 0)) {
        free(f->rgba);
        f->rgba = NULL;
    }
}

static handle *open_read(const char *path)
{
    TIFF *t = TIFFOpen(path, "r");
    if (!t) return NULL;
    handle *h = calloc(1, sizeof *h);
    if (!h) { TIFFClose(t); return NULL; }
    char *s;
    uint16_t v;
    if (TIFFGetField(t, TAG_SIGNATURE, &s) && s && !strcmp(s, SIGNATURE)) h->signature = 1;
    if (TIFFGetField(t, TAG_VERSION, &v)) h->version = v;
    do {
        frame *f = realloc(h->f, (h->nf + 1) * sizeof *f);
        if (!f) break;
        h->f = f;
        memset(&f[h->nf], 0, sizeof *f);
        read_frame(t, &f[h->nf++]);
    } while (h->nf < UINT16_MAX && TIFFReadDirectory(t));
    TIFFClose(t); /* everything is in memory: the file may be rewritten while the handle is open */
    return h;
}

void *TIFFdytOpen(const char *name, const char *mode)
{
    handle *h = NULL;
    char path[4096];
    size_t i;
    _XTIFFInitialize();
    if (!name || !mode || strlen(name) >= sizeof path) return NULL;
    /* The callers build Windows paths ("dir\\file.tif"); both separators name a folder there. */
    for (i = 0; i <= strlen(name); i++) path[i] = name[i] == '\\' ? '/' : name[i];
    if (mode[0] == 'r') h = open_read(path);
    else if (mode[0] == 'w') {
        TIFF *t = TIFFOpen(path, "wl");
        if (!t) return NULL;
        h = calloc(1, sizeof *h);
        frame *f = calloc(1, sizeof *f);
        if (!h || !f) { TIFFClose(t); free(h); free(f); return NULL; }
        h->writing = 1;
        h->tif = t;
        h->f = f;
        h->nf = 1;
    }
    if (!h) return NULL;
    void *id = add_handle(h);
    if (!id) { if (h->tif) TIFFClose(h->tif); free(h->f); free(h); }
    return id;
}

/* Write mode: the frame being filled becomes one IFD. */
static int emit(handle *h)
{
    frame *f = &h->f[0];
    TIFF *t = h->tif;
    if (!f->rgba) return -1;
    uint16_t spp = f->info.sampleperpixel == 4 || f->info.bitspersample == 32 ? 4 : 3;
    uint16_t c = f->info.compression;
    if (c != COMPRESSION_NONE && c != COMPRESSION_LZW && c != COMPRESSION_ADOBE_DEFLATE && c != COMPRESSION_DEFLATE)
        c = COMPRESSION_LZW;
    TIFFSetField(t, TIFFTAG_IMAGEWIDTH, f->w);
    TIFFSetField(t, TIFFTAG_IMAGELENGTH, f->h);
    TIFFSetField(t, TIFFTAG_BITSPERSAMPLE, 8);
    TIFFSetField(t, TIFFTAG_SAMPLESPERPIXEL, spp);
    if (spp == 4) { uint16_t extra = EXTRASAMPLE_UNASSALPHA; TIFFSetField(t, TIFFTAG_EXTRASAMPLES, 1, &extra); }
    TIFFSetField(t, TIFFTAG_PHOTOMETRIC, PHOTOMETRIC_RGB);
    TIFFSetField(t, TIFFTAG_PLANARCONFIG, PLANARCONFIG_CONTIG);
    TIFFSetField(t, TIFFTAG_COMPRESSION, c);
    TIFFSetField(t, TIFFTAG_ROWSPERSTRIP, TIFFDefaultStripSize(t, 0));
    TIFFSetField(t, TIFFTAG_PAGENUMBER, f->info.pagenumber, f->info.pagenumber_total);
    if (h->signature) TIFFSetField(t, TAG_SIGNATURE, SIGNATURE);
    if (h->version) TIFFSetField(t, TAG_VERSION, h->version);
    TIFFSetField(t, TAG_IMAGETYPE, f->info.imagetype);
    for (int i = 0; i < NBLOB; i++)
        if (f->b[i].p) TIFFSetField(t, blob_tag[i], i == B_TEMPERATURE ? f->b[i].n / 4 : f->b[i].n, f->b[i].p);
    int ok = 1;
    uint8_t *row = malloc((size_t)f->w * spp);
    for (uint32_t y = 0; row && ok && y < f->h; y++) {
        for (uint32_t x = 0; x < f->w; x++)
            for (int k = 0; k < spp; k++) row[x * spp + k] = (uint8_t)(f->rgba[(size_t)y * f->w + x] >> 8 * k);
        ok = TIFFWriteScanline(t, row, y, 0) >= 0;
    }
    ok = row && ok && TIFFWriteDirectory(t);
    free(row);
    free_frame(f);
    return ok ? 0 : -1;
}

void TIFFdytClose(void *id)
{
    handle *h = take(id, 1);
    if (!h) return;
    if (h->writing) {
        if (h->f[0].rgba) emit(h); /* the callers don't call writeFrame after the last frame */
        TIFFClose(h->tif);
    }
    for (int i = 0; i < h->nf; i++) free_frame(&h->f[i]);
    free(h->f);
    free(h->objs);
    free(h->objmem);
    free(h);
}

/* ---- read mode ---- */
int TIFF_validTIFFTag(void *id)
{
    handle *h = get(id, 0);
    return h && h->signature;
}

uint16_t TIFF_getVersion(void *id)
{
    handle *h = get(id, 0);
    return h ? h->version : 0;
}

int TIFF_nextFrame(void *id)
{
    handle *h = get(id, 0);
    if (!h || h->cur + 1 >= h->nf) return -1;
    h->cur++;
    return 0;
}

int TIFF_setCurrentFrame(void *id, uint16_t index)
{
    handle *h = get(id, 0);
    if (!h || index >= h->nf) return -1;
    h->cur = index;
    return 0;
}

int TIFF_readCurrentFrameInfo(void *id, tiffFRAMEINFO *out)
{
    handle *h = get(id, 0);
    memset(out, 0, sizeof *out);
    if (!h) return -1;
    *out = h->f[h->cur].info;
    return 0;
}

/* Fixed-size text structures: copy, then end every field with a NUL. */
static int read_text(void *id, int b, char *out, size_t size, size_t fieldsize)
{
    handle *h = get(id, 0);
    frame *f = h ? find(h, b) : NULL;
    memset(out, 0, size);
    if (!f) return -1;
    memcpy(out, f->b[b].p, f->b[b].n < size ? f->b[b].n : size);
    for (size_t i = fieldsize - 1; i < size; i += fieldsize) out[i] = 0;
    return 0;
}

int TIFF_readCoverFrameInfo(void *id, tiffCOVERFRAMEINFO *out)
{
    return read_text(id, B_COVER, (char *)out, sizeof *out, sizeof out->datetime);
}

int TIFF_readGPSInfo(void *id, tiffGPSINFO *out)
{
    return read_text(id, B_GPS, (char *)out, sizeof *out, sizeof out->time);
}

static int read_fields(void *id, int b, void *out, size_t size, const field *fl, int n)
{
    handle *h = get(id, 0);
    frame *f = h ? find(h, b) : NULL;
    memset(out, 0, size);
    if (!f || f->b[b].n < fl[n - 1].off + fl[n - 1].size) return -1;
    from_le(out, f->b[b].p, fl, n);
    return 0;
}

int TIFF_readTemperatureData(void *id, tiffIRFRAMEINFO *out)
{
    return read_fields(id, B_IRINFO, out, sizeof *out, irinfo_fields, NFIELDS(irinfo_fields));
}

int TIFF_readShiftInfo(void *id, tiffIMAGESHIFTINFO *out)
{
    return read_fields(id, B_SHIFT, out, sizeof *out, shift_fields, NFIELDS(shift_fields));
}

/* buf holds w * h values: a top-left crop of the frame, zero where the frame is smaller. */
int TIFF_readCurrentFrameRGBA(void *id, uint32_t w, uint32_t h, int32_t *buf)
{
    handle *hd = get(id, 0);
    frame *f = hd ? &hd->f[hd->cur] : NULL;
    if (f && !f->rgba) f = NULL;
    for (uint32_t y = 0; y < h; y++)
        for (uint32_t x = 0; x < w; x++)
            buf[(size_t)y * w + x] = f && x < f->w && y < f->h ? (int32_t)f->rgba[(size_t)y * f->w + x] : 0;
    return f ? 0 : -1;
}

/* buf holds temperaturewidth * temperatureheight floats of the frame's IR info. */
int TIFF_readTemperature(void *id, float *buf)
{
    handle *h = get(id, 0);
    frame *f = h ? find(h, B_TEMPERATURE) : NULL;
    if (!f) return -1;
    size_t n = f->b[B_TEMPERATURE].n / 4;
    tiffIRFRAMEINFO ir;
    if (f->b[B_IRINFO].n >= IRINFO_BYTES) {
        from_le(&ir, f->b[B_IRINFO].p, irinfo_fields, NFIELDS(irinfo_fields));
        if ((size_t)ir.temperaturewidth * ir.temperatureheight < n) n = (size_t)ir.temperaturewidth * ir.temperatureheight;
    }
    memcpy(buf, f->b[B_TEMPERATURE].p, n * 4);
    return 0;
}

/* Payload size that an object header must carry, 0 if the header is not valid. */
static uint16_t payload_bytes(uint8_t type, uint16_t bytes)
{
    static const uint16_t fixed[] = { 0, 4, 8, 8, 8, 12 };
    if (type >= 1 && type <= 5) return bytes == fixed[type] ? bytes : 0;
    if (type == 6 && bytes > 0 && bytes % 4 == 0 && bytes <= POLYGON_SPOTS * 2) return bytes;
    return 0;
}

/* *objs receives count pointers to records laid out as the C# structs, each the size of the
   largest one, owned by the handle until the next call or close. */
int TIFF_readIRObjs(void *id, void ***objs, uint16_t *count)
{
    handle *h = get(id, 0);
    *objs = NULL;
    *count = 0;
    if (!h) return -1;
    free(h->objs);
    free(h->objmem);
    h->objs = NULL;
    h->objmem = NULL;
    frame *f = find(h, B_IROBJS);
    if (!f) return 0;
    const uint8_t *p = f->b[B_IROBJS].p, *end = p + f->b[B_IROBJS].n;
    if (end - p < 2) return -1;
    uint16_t n = p[0] | p[1] << 8;
    p += 2;
    if (!n) return 0;
    h->objs = calloc(n, sizeof *h->objs);
    h->objmem = calloc(n, sizeof(IR_OBJ_POLYGON));
    if (!h->objs || !h->objmem) return -1;
    uint16_t i;
    for (i = 0; i < n && end - p >= 19; i++) {
        IR_OBJ_POLYGON *o = (IR_OBJ_POLYGON *)(h->objmem + i * sizeof(IR_OBJ_POLYGON));
        o->h.type = p[0];
        memcpy(o->h.name, p + 1, 16);
        o->h.name[15] = 0;
        o->h.bytes = p[17] | p[18] << 8;
        p += 19;
        if (!payload_bytes(o->h.type, o->h.bytes) || end - p < o->h.bytes) break;
        for (int k = 0; k < o->h.bytes / 2; k++, p += 2) o->c[k] = (int16_t)(p[0] | p[1] << 8);
        h->objs[i] = o;
    }
    *objs = h->objs;
    *count = i;
    return i == n ? 0 : -1;
}

/* ---- write mode ---- */
static frame *pending(void *id)
{
    handle *h = get(id, 1);
    return h ? &h->f[0] : NULL;
}

int TIFF_setTIFFTag(void *id)
{
    handle *h = get(id, 1);
    if (!h) return -1;
    h->signature = 1;
    return 0;
}

int TIFF_setVersion(void *id)
{
    handle *h = get(id, 1);
    if (!h) return -1;
    h->version = VERSION;
    return 0;
}

int TIFF_writeFrame(void *id)
{
    handle *h = get(id, 1);
    return h ? emit(h) : -1;
}

int TIFF_writeCurrentFrameInfo(void *id, const tiffFRAMEINFO *in)
{
    frame *f = pending(id);
    if (!f) return -1;
    f->info = *in;
    return 0;
}

static int write_blob(void *id, int b, const void *p, uint32_t n)
{
    frame *f = pending(id);
    if (!f) return -1;
    set_blob(&f->b[b], p, n);
    return f->b[b].p ? 0 : -1;
}

int TIFF_writeCoverFrameInfo(void *id, const tiffCOVERFRAMEINFO *in) { return write_blob(id, B_COVER, in, sizeof *in); }

int TIFF_writeGPSInfo(void *id, const tiffGPSINFO *in) { return write_blob(id, B_GPS, in, sizeof *in); }

int TIFF_writeTemperatureData(void *id, const tiffIRFRAMEINFO *in)
{
    uint8_t b[IRINFO_BYTES] = { 0 };
    to_le(b, in, irinfo_fields, NFIELDS(irinfo_fields)); /* temperaturedata is not followed */
    return write_blob(id, B_IRINFO, b, sizeof b);
}

int TIFF_writeShiftInfo(void *id, const tiffIMAGESHIFTINFO *in)
{
    uint8_t b[sizeof *in] = { 0 };
    to_le(b, in, shift_fields, NFIELDS(shift_fields));
    return write_blob(id, B_SHIFT, b, sizeof b);
}

/* The values are stored as float32; bytes_pix and method are described by the IR info. */
int TIFF_writeTemperature(void *id, const float *buf, uint32_t w, uint32_t h, uint16_t bytes_pix, uint16_t method)
{
    (void)bytes_pix;
    (void)method;
    return write_blob(id, B_TEMPERATURE, buf, w * h * 4);
}

int TIFF_writeRGBACurrentFrame(void *id, uint32_t w, uint32_t h, const int32_t *bits)
{
    frame *f = pending(id);
    if (!f || !w || !h) return -1;
    free(f->rgba);
    f->rgba = malloc((size_t)w * h * 4);
    if (!f->rgba) return -1;
    memcpy(f->rgba, bits, (size_t)w * h * 4);
    f->w = w;
    f->h = h;
    return 0;
}

/* Each object is a header followed by `bytes` of payload; an object whose header is not valid
   for its type is left out and the call fails. */
int TIFF_writeIRObjs(void *id, void **objs, uint16_t count)
{
    if (!pending(id)) return -1;
    uint8_t *b = malloc(2 + (size_t)count * (19 + POLYGON_SPOTS * 2)), *p = b + 2;
    if (!b) return -1;
    uint16_t n = 0;
    for (int i = 0; i < count; i++) {
        const IR_OBJ_POLYGON *o = objs[i];
        if (!o || !payload_bytes(o->h.type, o->h.bytes)) continue;
        p[0] = o->h.type;
        memset(p + 1, 0, 16);
        memcpy(p + 1, o->h.name, strnlen(o->h.name, 15));
        p[17] = (uint8_t)o->h.bytes;
        p[18] = (uint8_t)(o->h.bytes >> 8);
        p += 19;
        for (int k = 0; k < o->h.bytes / 2; k++, p += 2) { p[0] = (uint8_t)o->c[k]; p[1] = (uint8_t)(o->c[k] >> 8); }
        n++;
    }
    b[0] = (uint8_t)n;
    b[1] = (uint8_t)(n >> 8);
    int ret = write_blob(id, B_IROBJS, b, (uint32_t)(p - b));
    free(b);
    return ret || n != count ? -1 : 0;
}

/* ---- debug output ---- */
void printframeinfo(const tiffFRAMEINFO *f)
{
    printf("frame: %ux%u compression %u planar %u photometric %u bits %u samples %u page %u/%u type %u\n",
           f->imagewidth, f->imageheight, f->compression, f->planarconfig, f->photometric, f->bitspersample,
           f->sampleperpixel, f->pagenumber, f->pagenumber_total, f->imagetype);
    fflush(stdout);
}

void printcoverinfo(const tiffCOVERFRAMEINFO *c)
{
    printf("cover: datetime '%.1023s' note '%.1023s' model '%.1023s' make '%.1023s' serial '%.1023s' "
           "firmware '%.1023s' software '%.1023s'\n", c->datetime, c->scannote, c->model, c->make,
           c->cameraserialnumber, c->firmwareversion, c->softwareversion);
    fflush(stdout);
}

void printirframeinfo(const tiffIRFRAMEINFO *i)
{
    printf("ir: %ux%u bytes/pix %u method %u unit %u emissivity %g reflect %g distance %d humidity %g "
           "ambient %g fpa %g params %d %d %d zero %d agc %u lut %u max %g min %g databytes %u\n",
           i->temperaturewidth, i->temperatureheight, i->temperature_bytes_pix, i->temperaturemethod,
           i->temperatureunit, i->iremissivity, i->irreflecttemp, i->irdistance, i->irrelativehumidity,
           i->irambienttemp, i->irfpatemp, i->temperatureparam1, i->temperatureparam2, i->temperatureparam3,
           i->temperaturezero, i->iragc, i->irlut, i->temperaturemax, i->temperaturemin, i->temperaturedatabytes);
    fflush(stdout);
}

void printIRObjsinfo(void **objs, uint16_t count)
{
    for (int i = 0; objs && i < count; i++) {
        const IR_OBJ_POLYGON *o = objs[i];
        if (!o) continue;
        printf("ir object %d: type %u name '%.15s' bytes %u:", i, o->h.type, o->h.name, o->h.bytes);
        for (int k = 0; payload_bytes(o->h.type, o->h.bytes) && k < o->h.bytes / 2; k++) printf(" %d", o->c[k]);
        printf("\n");
    }
    fflush(stdout);
}

void printshiftinfo(const tiffIMAGESHIFTINFO *s)
{
    printf("shift: base %u chop %d,%d %ux%u offset %d,%d\n", s->imageshiftbaseframe, s->imagechopx,
           s->imagechopy, s->imagechopwidth, s->imagechopheight, s->imageshiftx, s->imageshifty);
    fflush(stdout);
}

void printGPSinfo(const tiffGPSINFO *g)
{
    printf("gps: time '%.255s' status '%.255s' lat '%.255s' %.255s lon '%.255s' %.255s speed '%.255s' "
           "direction '%.255s' date '%.255s' polar '%.255s' altitude '%.255s'\n", g->time, g->status,
           g->latitute, g->latitutens, g->longitute, g->longituteew, g->speed, g->direction, g->date,
           g->polarvariable, g->altitude);
    fflush(stdout);
}
