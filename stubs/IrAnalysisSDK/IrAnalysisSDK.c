/*
 * Stand-in for IrAnalysisSDK.dll, a camera vendor's native SDK for radiometric JPEG images,
 * which can't be had here. It holds the five functions that IRAnalysis/src/IRA.cs declares
 * and the program calls (IR_SDK_Write is declared but never called, so it is left out), written
 * from what the callers need. It reads one simple stand-in file layout, not any vendor's format.
 *
 * Stand-in radiometric file (all numbers little-endian):
 *
 *   [ a complete JPEG, SOI FF D8 ... EOI FF D9 ]   the picture every image viewer shows
 *   [ block, right after the JPEG's end marker ]:
 *     offset  size        field
 *      0      8           magic "IRTEMPB1"
 *      8      16          vendor tag, ASCII, NUL-padded: "Ireye", "Yoseen" or "Wuhan"
 *     24      4  int32    width  (temperature columns)
 *     28      4  int32    height (temperature rows)
 *     32      4  int32    palette index stored with the image, 0..7
 *     36      4  float    ambient temperature, degrees C
 *     40      4  int32    flags: 1 = GPS below is valid, 2 = shooting time below is valid
 *     44      4  int32    reserved, 0
 *     48      8  double   longitude, degrees (east positive)
 *     56      8  double   latitude, degrees (north positive)
 *     64      8  double   altitude, metres
 *     72      20 char     shooting time "yyyy-MM-dd HH:mm:ss", NUL-terminated
 *     92      4*w*h float temperatures in degrees C, row-major: pixel (x, y) at x + y * width
 *     92+4wh  4  uint32   block length, from the magic up to and including this field
 *
 * A reader finds the block from the last four bytes of the file. Files are made by the
 * generator in stubs/IrAnalysisSDK/sample (IrSample). This SDK opens only files whose vendor
 * tag is "Ireye"; the other tags belong to the cameras that AnalysisSDKAdapter bridges.
 *
 * The handle keeps the temperatures, the current palette and span; IR_SDK_NewImage renders the
 * false colour image from them as 24-bit BGR rows. A set of SDK_DATAID_PALETTE chooses the
 * palette, a set of SDK_DATAID_AGC the span: automatic (isAuto 1, the data's own lowest and
 * highest temperature) or manual (from mintemp to maxtemp, degrees C). On Linux the StdCall of the C# declarations
 * is the plain C convention, and the file name arrives as a UTF-8 char string. Backslashes in
 * the file name are taken as path separators, as on the system the program was written for.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Return codes. 0 is SDK_ERROR.NONE on the C# side; callers test the rest for != 0. */
enum {
    SDK_ERR_NONE = 0,
    SDK_ERR_PARAM = 1,     /* null pointer, bad handle or bad get/set flag */
    SDK_ERR_OPEN = 2,      /* file missing or unreadable */
    SDK_ERR_FORMAT = 3,    /* no valid temperature block */
    SDK_ERR_VENDOR = 4,    /* a block of another vendor */
    SDK_ERR_MEMORY = 5,
    SDK_ERR_DATATYPE = 6,  /* data type unknown, or not settable */
    SDK_ERR_SIZE = 7       /* caller's buffer or image size does not fit */
};

/* SDK_DATA_TYPE: same values as the C# enum in IRAnalysis/src/SdkInterop.cs. */
typedef enum {
    SDK_DATAID_IR_IMG = 1,
    SDK_DATAID_PALETTE = 2,
    SDK_DATAID_AGC = 3,
    SDK_DATAID_ENV_INFO = 4
} SDK_DATA_TYPE;

/* The structs below match the C# structs in IRAnalysis/src/SdkInterop.cs (sequential,
 * natural alignment). The asserts pin the sizes for a 64-bit build. */
typedef struct { SDK_DATA_TYPE enType; void *pvData; } SDK_DATA;
typedef struct { uint16_t usWidth; uint16_t usHeight; } SDK_IR_IMG;
typedef struct { uint8_t bMode; } SDK_PALETTE;
typedef struct { int32_t isAuto; float maxtemp; float mintemp; } SDK_AGC;
typedef struct { float fBkgTemp; float fAtmTemp; float fReflTemp; } SDK_ENV_INFO;
typedef struct { uint16_t usWidth; uint16_t usHeight; uint16_t usStride; uint8_t *pucData; } SDK_EXT_IMG;

_Static_assert(sizeof(SDK_DATA) == 16, "SDK_DATA: int enum, pad, pointer");
_Static_assert(sizeof(SDK_IR_IMG) == 4, "SDK_IR_IMG");
_Static_assert(sizeof(SDK_PALETTE) == 1, "SDK_PALETTE");
_Static_assert(sizeof(SDK_AGC) == 12, "SDK_AGC");
_Static_assert(sizeof(SDK_ENV_INFO) == 12, "SDK_ENV_INFO");
_Static_assert(sizeof(SDK_EXT_IMG) == 16, "SDK_EXT_IMG: three ushorts, pad, pointer");

#define BLOCK_MAGIC "IRTEMPB1"
#define BLOCK_HEADER 92
#define VENDOR "Ireye"
#define PALETTE_COUNT 8

typedef struct {
    int width, height;
    float *temps;
    uint8_t palette;
    int isAuto;
    float spanMin, spanMax;
    float dataMin, dataMax;
    float ambient;
    /* what a get hands out: pvData points into the handle */
    SDK_IR_IMG irImg;
    SDK_PALETTE pal;
    SDK_AGC agc;
    SDK_ENV_INFO env;
} IR_HANDLE;

/* Palettes: colour stops from cold to hot, each ending in white, so the hottest pixel is the
 * brightest one whichever palette is chosen. */
typedef struct { int n; uint8_t rgb[6][3]; } PALETTE_STOPS;
static const PALETTE_STOPS palettes[PALETTE_COUNT] = {
    {5, {{0, 0, 0}, {60, 0, 140}, {200, 30, 110}, {255, 160, 0}, {255, 255, 255}}},   /* iron */
    {2, {{0, 0, 0}, {255, 255, 255}}},                                                 /* white hot */
    {6, {{0, 0, 90}, {0, 0, 255}, {0, 200, 220}, {60, 210, 0}, {255, 70, 0}, {255, 255, 255}}}, /* rainbow */
    {4, {{0, 20, 0}, {0, 120, 40}, {150, 220, 60}, {255, 255, 255}}},                  /* green */
    {4, {{0, 0, 60}, {40, 80, 200}, {210, 60, 60}, {255, 255, 255}}},                  /* blue to red */
    {4, {{20, 0, 0}, {170, 20, 0}, {255, 150, 0}, {255, 255, 255}}},                   /* hot metal */
    {3, {{10, 10, 10}, {130, 90, 40}, {255, 255, 255}}},                               /* sepia */
    {4, {{0, 0, 0}, {0, 90, 120}, {120, 220, 230}, {255, 255, 255}}}                   /* arctic */
};

static void palette_color(int p, float v, uint8_t out[3])
{
    const PALETTE_STOPS *s = &palettes[p];
    float pos;
    int i, c;
    if (v <= 0.0f) v = 0.0f;
    if (v >= 1.0f) v = 1.0f;
    pos = v * (float)(s->n - 1);
    i = (int)pos;
    if (i >= s->n - 1) i = s->n - 2;
    for (c = 0; c < 3; c++) {
        float a = s->rgb[i][c], b = s->rgb[i + 1][c];
        out[c] = (uint8_t)(a + (b - a) * (pos - (float)i) + 0.5f);
    }
}

static uint32_t le32(const unsigned char *p)
{
    return (uint32_t)p[0] | ((uint32_t)p[1] << 8) | ((uint32_t)p[2] << 16) | ((uint32_t)p[3] << 24);
}

static float lef(const unsigned char *p)
{
    uint32_t u = le32(p);
    float f;
    memcpy(&f, &u, 4);
    return f;
}

static unsigned char *read_file(const char *name, long *len)
{
    char *path;
    size_t i, n = strlen(name);
    FILE *f;
    unsigned char *buf = NULL;

    path = malloc(n + 1);
    if (!path) return NULL;
    for (i = 0; i <= n; i++) path[i] = name[i] == '\\' ? '/' : name[i];
    f = fopen(path, "rb");
    free(path);
    if (!f) return NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (*len = ftell(f)) >= 0 && fseek(f, 0, SEEK_SET) == 0) {
        buf = malloc(*len > 0 ? (size_t)*len : 1);
        if (buf && fread(buf, 1, (size_t)*len, f) != (size_t)*len) {
            free(buf);
            buf = NULL;
        }
    }
    fclose(f);
    return buf;
}

int IR_SDK_Read(const char *acFile, void **phLFF)
{
    long len = 0;
    unsigned char *buf, *blk;
    uint32_t blen;
    long w, h, i;
    IR_HANDLE *hd;

    if (!acFile || !phLFF) return SDK_ERR_PARAM;
    *phLFF = NULL;
    buf = read_file(acFile, &len);
    if (!buf) return SDK_ERR_OPEN;

    if (len < BLOCK_HEADER + 4) { free(buf); return SDK_ERR_FORMAT; }
    blen = le32(buf + len - 4);
    if (blen < BLOCK_HEADER + 4 || blen > (uint32_t)len) { free(buf); return SDK_ERR_FORMAT; }
    blk = buf + len - blen;
    if (memcmp(blk, BLOCK_MAGIC, 8) != 0) { free(buf); return SDK_ERR_FORMAT; }
    w = (int32_t)le32(blk + 24);
    h = (int32_t)le32(blk + 28);
    if (w <= 0 || h <= 0 || w > 65535 || h > 65535 ||
        (uint64_t)BLOCK_HEADER + 4 * (uint64_t)w * (uint64_t)h + 4 != blen) {
        free(buf);
        return SDK_ERR_FORMAT;
    }
    if (strncmp((const char *)blk + 8, VENDOR, 16) != 0) { free(buf); return SDK_ERR_VENDOR; }

    hd = calloc(1, sizeof(IR_HANDLE));
    if (hd) hd->temps = malloc(sizeof(float) * (size_t)w * (size_t)h);
    if (!hd || !hd->temps) { if (hd) free(hd); free(buf); return SDK_ERR_MEMORY; }
    hd->width = (int)w;
    hd->height = (int)h;
    hd->palette = (uint8_t)(le32(blk + 32) < PALETTE_COUNT ? le32(blk + 32) : 0);
    hd->ambient = lef(blk + 36);
    hd->spanMin = hd->spanMax = lef(blk + BLOCK_HEADER);
    for (i = 0; i < w * h; i++) {
        float t = lef(blk + BLOCK_HEADER + 4 * i);
        hd->temps[i] = t;
        if (t < hd->spanMin) hd->spanMin = t;
        if (t > hd->spanMax) hd->spanMax = t;
    }
    /* The span follows the data (automatic gain control). */
    hd->isAuto = 1;
    hd->dataMin = hd->spanMin;
    hd->dataMax = hd->spanMax;
    free(buf);
    *phLFF = hd;
    return SDK_ERR_NONE;
}

int IR_SDK_DataOption(void *phLFF, SDK_DATA *pstData, int isGetOrSet)
{
    IR_HANDLE *hd = phLFF;
    if (!hd || !pstData) return SDK_ERR_PARAM;
    if (isGetOrSet == 0) {
        switch (pstData->enType) {
        case SDK_DATAID_IR_IMG:
            hd->irImg.usWidth = (uint16_t)hd->width;
            hd->irImg.usHeight = (uint16_t)hd->height;
            pstData->pvData = &hd->irImg;
            return SDK_ERR_NONE;
        case SDK_DATAID_PALETTE:
            hd->pal.bMode = hd->palette;
            pstData->pvData = &hd->pal;
            return SDK_ERR_NONE;
        case SDK_DATAID_AGC:
            hd->agc.isAuto = hd->isAuto;
            hd->agc.maxtemp = hd->spanMax;
            hd->agc.mintemp = hd->spanMin;
            pstData->pvData = &hd->agc;
            return SDK_ERR_NONE;
        case SDK_DATAID_ENV_INFO:
            /* Kelvin; the file carries one ambient temperature for all three. */
            hd->env.fBkgTemp = hd->env.fAtmTemp = hd->env.fReflTemp = hd->ambient + 273.15f;
            pstData->pvData = &hd->env;
            return SDK_ERR_NONE;
        default:
            return SDK_ERR_DATATYPE;
        }
    }
    if (isGetOrSet == 1) {
        if (pstData->enType == SDK_DATAID_AGC) {
            const SDK_AGC *agc = pstData->pvData;
            if (!agc) return SDK_ERR_PARAM;
            hd->isAuto = agc->isAuto == 1;
            hd->spanMax = hd->isAuto ? hd->dataMax : agc->maxtemp;
            hd->spanMin = hd->isAuto ? hd->dataMin : agc->mintemp;
            return SDK_ERR_NONE;
        }
        if (pstData->enType != SDK_DATAID_PALETTE) return SDK_ERR_DATATYPE;
        if (!pstData->pvData) return SDK_ERR_PARAM;
        if (((SDK_PALETTE *)pstData->pvData)->bMode >= PALETTE_COUNT) return SDK_ERR_PARAM;
        hd->palette = ((SDK_PALETTE *)pstData->pvData)->bMode;
        return SDK_ERR_NONE;
    }
    return SDK_ERR_PARAM;
}

int IR_SDK_GetTemp(void *phLFF, unsigned int uiNum, float *afTemp)
{
    IR_HANDLE *hd = phLFF;
    size_t n;
    if (!hd || !afTemp) return SDK_ERR_PARAM;
    n = (size_t)hd->width * (size_t)hd->height;
    if (uiNum < n) return SDK_ERR_SIZE;
    memcpy(afTemp, hd->temps, n * sizeof(float));
    return SDK_ERR_NONE;
}

int IR_SDK_NewImage(void *phLFF, SDK_EXT_IMG *pstFusion)
{
    IR_HANDLE *hd = phLFF;
    float range;
    int x, y;
    if (!hd || !pstFusion || !pstFusion->pucData) return SDK_ERR_PARAM;
    if (pstFusion->usWidth != hd->width || pstFusion->usHeight != hd->height ||
        pstFusion->usStride < hd->width * 3)
        return SDK_ERR_SIZE;
    range = hd->spanMax - hd->spanMin;
    for (y = 0; y < hd->height; y++) {
        uint8_t *row = pstFusion->pucData + (size_t)y * pstFusion->usStride;
        for (x = 0; x < hd->width; x++) {
            float t = hd->temps[x + y * hd->width];
            uint8_t rgb[3];
            palette_color(hd->palette, range > 0.0f ? (t - hd->spanMin) / range : 0.0f, rgb);
            row[3 * x] = rgb[2];
            row[3 * x + 1] = rgb[1];
            row[3 * x + 2] = rgb[0];
        }
    }
    return SDK_ERR_NONE;
}

int IR_SDK_Detory(void **phLFF)
{
    IR_HANDLE *hd;
    if (!phLFF || !*phLFF) return SDK_ERR_PARAM;
    hd = *phLFF;
    free(hd->temps);
    free(hd);
    *phLFF = NULL;
    return SDK_ERR_NONE;
}
