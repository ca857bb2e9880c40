/*
 * Stand-in for User32.dll's PostMessage under Mono on Linux (built into libUser32.so beside
 * ProgramDown.exe). WinMain, RemoteFileLocalBurn and UpdateGJ declare
 *     [DllImport("User32.dll")] static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
 * and post to their own window, often from a serial or network worker thread. This puts the
 * message on that window's queue through Mono's own Windows Forms:
 * XplatUI.PostMessage(IntPtr, Msg, IntPtr, IntPtr), so WndProc receives it on the UI thread.
 * Returns nonzero when the message was posted, like the Win32 call.
 */
#include <stdint.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>

int PostMessage(void *hWnd, int Msg, int wParam, int lParam)
{
    static MonoMethod *post;
    intptr_t w = wParam, l = lParam;
    void *args[4] = { &hWnd, &Msg, &w, &l };
    MonoObject *exc = NULL, *ret;

    if (!post) {
        MonoImage *swf = mono_image_loaded("System.Windows.Forms");
        MonoClass *xplat = swf ? mono_class_from_name(swf, "System.Windows.Forms", "XplatUI") : NULL;
        post = xplat ? mono_class_get_method_from_name(xplat, "PostMessage", 4) : NULL;
        if (!post)
            return 0;
    }
    ret = mono_runtime_invoke(post, NULL, args, &exc);
    return exc == NULL && ret != NULL && *(MonoBoolean *)mono_object_unbox(ret);
}
