/*
 * Stand-in for user32.dll (GetDC, ReleaseDC, BeginPaint, EndPaint), as RalveRo's custom
 * controls call it, for Mono on Linux. It also holds kernel32's AttachConsole and
 * AllocConsole, which the kernel32 stand-in leaves out.
 *
 * Under Mono's X11 driver a window handle is the X window id. A device context handed out
 * here is a libgdiplus graphics on that window, on the display connection Mono's X11 driver
 * and System.Drawing paint with (System.Drawing.GDIPlus.Display, read through Mono's
 * embedding API): on a connection of its own the drawing could reach the X server before the
 * control's own paint and be painted over. Graphics.FromHdc (GdipCreateFromHDC) reads the
 * window and display from it; ReleaseDC and EndPaint delete it. libgdiplus is loaded at run
 * time, since this library links only -ldl.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

typedef struct
{
    void *hdc;
    int32_t fErase;
    int32_t rcPaint[4];
    int32_t fRestore;
    int32_t fIncUpdate;
    unsigned char rgbReserved[32];
} PAINTSTRUCT;

static void *display;
static int (*gdipCreateFromXDrawable)(unsigned long drawable, void *display, void **graphics);
static int (*gdipDeleteGraphics)(void *graphics);

/* Reads Mono's display and loads libgdiplus once, on first use. */
static int load(void)
{
    if (display == NULL)
    {
        void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
        void *(*imageLoaded)(const char *name) = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
        void *(*classFromName)(void *image, const char *nameSpace, const char *name) = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
        void *(*fieldFromName)(void *klass, const char *name) = (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
        void *(*domainGet)(void) = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_domain_get");
        void *(*classVtable)(void *domain, void *klass) = (void *(*)(void *, void *))dlsym(RTLD_DEFAULT, "mono_class_vtable");
        void (*staticGetValue)(void *vtable, void *field, void *value) = (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
        if (gdiplus == NULL || imageLoaded == NULL || imageLoaded("System.Drawing") == NULL)
            return 0;
        gdipCreateFromXDrawable = (int (*)(unsigned long, void *, void **))dlsym(gdiplus, "GdipCreateFromXDrawable_linux");
        gdipDeleteGraphics = (int (*)(void *))dlsym(gdiplus, "GdipDeleteGraphics");
        void *klass = classFromName(imageLoaded("System.Drawing"), "System.Drawing", "GDIPlus");
        staticGetValue(classVtable(domainGet(), klass), fieldFromName(klass, "Display"), &display);
    }
    return display != NULL;
}

void *GetDC(void *hWnd)
{
    void *graphics = NULL;
    if (hWnd == NULL || !load() || gdipCreateFromXDrawable((unsigned long)(uintptr_t)hWnd, display, &graphics) != 0)
        return NULL;
    return graphics;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    if (hDC == NULL)
        return 0;
    gdipDeleteGraphics(hDC);
    return 1;
}

void *BeginPaint(void *hWnd, PAINTSTRUCT *lpPaint)
{
    lpPaint->hdc = GetDC(hWnd);
    return lpPaint->hdc;
}

int EndPaint(void *hWnd, PAINTSTRUCT *lpPaint)
{
    ReleaseDC(hWnd, lpPaint->hdc);
    return 1;
}

/* The terminal the program was started from is its console. */
int AttachConsole(int32_t dwProcessId)
{
    return 1;
}

int AllocConsole(void)
{
    return 1;
}
