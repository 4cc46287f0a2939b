/* Stand-in for gdi32.dll's AddFontMemResourceEx (Windows GDI), which Mono's libgdiplus lacks.
   The program maps gdi32.dll here in its config; the font itself is loaded through
   PrivateFontCollection, so this only reports one font added. */
#include <stdint.h>

void *AddFontMemResourceEx(void *font, uint32_t size, void *reserved, uint32_t *fonts)
{
    (void)reserved;
    if (font == 0 || size == 0)
        return 0;
    if (fonts)
        *fonts = 1;
    return font;
}
