/*
 * Declares the standard COM IMessageFilter interface under its fixed system IID, so a class that
 * implements it can be registered to decide how calls a busy COM server rejects are retried.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace PellaNex
{
    /// <summary>
    /// COM message filter interface used to handle calls rejected by a busy server
    /// </summary>
    [ComImport]
    [Guid("00000016-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMessageFilter
    {
        /// <summary>
        /// PreserveSig makes each method hand its raw int result back to COM as is, rather than
        /// turning HRESULTs into exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
    }
}
