// Stand-in for Unity's UnitySendMessage as seen by the native YiJie helper (gangaOnlineUnityHelper.c):
// registers the callback the library answers through; the answer is sent at once to the named
// GameObject's method (like GameObject.SendMessage). An exception in the receiver is logged, as Unity does.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;

static class GangaOnlineUnityHelper
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void SendMessageFn(IntPtr gameObject, IntPtr method, IntPtr message);

    static readonly SendMessageFn send = Send;

    [DllImport("gangaOnlineUnityHelper")]
    static extern void setUnitySendMessage(SendMessageFn fn);

#pragma warning disable CA2255
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void Register()
    {
        try { setUnitySendMessage(send); }
        catch (DllNotFoundException) { }
    }

    /// <summary>
    /// Delivers on the caller's thread at once. Unity instead queues a UnitySendMessage and
    /// delivers it on the main thread a frame later.
    /// </summary>
    static void Send(IntPtr gameObject, IntPtr method, IntPtr message)
    {
        string name = Marshal.PtrToStringUTF8(gameObject);
        try
        {
            GameObject target = GameObject.Find(name);
            if (target == null) Debug.Log("UnitySendMessage: object " + name + " not found");
            else target.SendMessage(Marshal.PtrToStringUTF8(method), Marshal.PtrToStringUTF8(message));
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}
