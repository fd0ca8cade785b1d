/*
 * Converts native C strings from libVLC into managed text and drains libVLC's pending error
 * message, writing any non-empty one to the trace output.
 */
using System;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace VideoLan
{
  internal static partial class InteropMethods
  {
    internal static string value(IntPtr ptr)
    {
      return ptr != IntPtr.Zero ? Marshal.PtrToStringAnsi(ptr) : null;
    }

    internal static void CheckException()
    {
      IntPtr msg = InteropMethods.libvlc_errmsg();
      string msgString = InteropMethods.value(msg);
      // The message has already been copied into a managed string, so clearing the native error
      // state here loses no text.
      InteropMethods.libvlc_clearerr();

      if (!String.IsNullOrEmpty(msgString))
      {
        Trace.Write(msgString + Environment.NewLine);
      }
    }

    internal static void ClearException()
    {
      InteropMethods.libvlc_clearerr();
    }
  }
}
