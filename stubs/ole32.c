/* Stand-in for ole32's CoCreateInstance and the simulator's 3D preview ActiveX control
 * (Vorschau3Class, B999AD46-746E-4B0E-8700-ED7694440479), which are not on this machine.
 * Mono loads it as libole32.so when `new Vorschau3()` runs and calls _DVorschau3's methods
 * through the vtable below, after IUnknown's three and IDispatch's four slots.
 * It renders nothing: each method answers or says on stdout that it was called.
 * Build: gcc -shared -fPIC -o stubs/libole32.so stubs/ole32.c */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct Vorschau3 { void **vtbl; int32_t refs; } Vorschau3;

#define S_OK 0
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_POINTER ((HRESULT)0x80004003)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID CLSID_Vorschau3 = {0xB999AD46, 0x746E, 0x4B0E, {0x87, 0x00, 0xED, 0x76, 0x94, 0x44, 0x04, 0x79}};
static const GUID IID_DVorschau3 = {0xF4D34D15, 0x1B9A, 0x4659, {0xA8, 0x1F, 0x08, 0xB0, 0x3F, 0x36, 0x6A, 0xBE}};
static const GUID IID_IUnknown = {0x00000000, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

static HRESULT QueryInterface(Vorschau3 *self, const GUID *riid, void **ppv)
{
    if (!ppv)
        return E_POINTER;
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) && memcmp(riid, &IID_IDispatch, sizeof(GUID))
        && memcmp(riid, &IID_DVorschau3, sizeof(GUID))) {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    self->refs++;
    *ppv = self;
    return S_OK;
}

static uint32_t AddRef(Vorschau3 *self) { return ++self->refs; }

static uint32_t Release(Vorschau3 *self)
{
    uint32_t refs = --self->refs;
    if (refs == 0)
        free(self);
    return refs;
}

static HRESULT NotImplemented(void) { return E_NOTIMPL; }

static int32_t ReleaseGraphic(Vorschau3 *self) { return -1; }

/* A BSTR as Mono on Linux reads and frees it: malloc'd, a 4-byte byte count, then UTF-16. */
static uint16_t *GetAnimationName(Vorschau3 *self, int16_t number)
{
    char name[32];
    int len = snprintf(name, sizeof name, "Animation %d", number);
    uint32_t *block = malloc(sizeof(uint32_t) + (len + 1) * sizeof(uint16_t));
    uint16_t *text = (uint16_t *)(block + 1);
    *block = len * sizeof(uint16_t);
    for (int i = 0; i <= len; i++)
        text[i] = (unsigned char)name[i];
    return text;
}

static void RefreshTextures(Vorschau3 *self) { puts("Vorschau3 stand-in: RefreshTextures called"); fflush(stdout); }

static void AboutBox(Vorschau3 *self) { puts("Vorschau3 stand-in: AboutBox called"); fflush(stdout); }

static void *vtable[] = {
    QueryInterface, AddRef, Release,
    NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    ReleaseGraphic, GetAnimationName, RefreshTextures, AboutBox,
};

HRESULT CoCreateInstance(const GUID *rclsid, void *outer, uint32_t context, const GUID *riid, void **ppv)
{
    if (memcmp(rclsid, &CLSID_Vorschau3, sizeof(GUID)))
        return REGDB_E_CLASSNOTREG;
    Vorschau3 *self = malloc(sizeof(Vorschau3));
    self->vtbl = vtable;
    self->refs = 1;
    HRESULT hr = QueryInterface(self, riid, ppv);
    Release(self);
    return hr;
}
