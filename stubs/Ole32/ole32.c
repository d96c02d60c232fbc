/* Stand-in for the COM runtime (Ole32.dll) on a machine without Windows: the three calls the library makes.
 * Built with gcc as libOle32.so beside CSharpImporterCPP.dll, where Mono finds a DllImport of "Ole32.dll".
 * It keeps each thread's initialization count and message filter, as COM keeps them per apartment. */
#include <stddef.h>

#define S_OK 0
#define S_FALSE 1

typedef struct IUnknownVtbl {
    long (*QueryInterface)(void *self, const void *iid, void **object);
    unsigned long (*AddRef)(void *self);
    unsigned long (*Release)(void *self);
} IUnknownVtbl;

typedef struct IUnknown {
    const IUnknownVtbl *lpVtbl;
} IUnknown;

static __thread int init_count = 0;
static __thread IUnknown *message_filter = NULL;

long CoInitialize(void *reserved)
{
    (void)reserved;
    return init_count++ == 0 ? S_OK : S_FALSE;
}

void CoUninitialize(void)
{
    if (init_count > 0)
        init_count--;
}

/* Registers the thread's message filter (NULL revokes it) and hands back the previous one, whose reference
 * passes to the caller. */
long CoRegisterMessageFilter(IUnknown *new_filter, IUnknown **old_filter)
{
    IUnknown *previous = message_filter;
    if (new_filter != NULL)
        new_filter->lpVtbl->AddRef(new_filter);
    message_filter = new_filter;
    if (old_filter != NULL)
        *old_filter = previous;
    else if (previous != NULL)
        previous->lpVtbl->Release(previous);
    return S_OK;
}
