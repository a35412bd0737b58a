/*
 * Stand-in for shell32.dll's SHGetFileInfo, which FileIcon asks for the icon of a file type.
 * This desktop registers no icons for file types, so it reports none found; the list view then
 * shows its rows without icons.
 */
#include <stdint.h>

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, void *info, uint32_t size, uint32_t flags)
{
    (void)path;
    (void)attributes;
    (void)info;
    (void)size;
    (void)flags;
    return 0;
}
