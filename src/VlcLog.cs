/*
 * Wraps a native libvlc log handle, opened from an instance pointer, and exposes its message
 * count, clearing and iteration. Reading goes OpenLogs, then a loop that checks EOF and calls
 * getLog, then CloseLogs. Each native call is followed by CheckException. Dispose, which the
 * finalizer also runs, frees any open iterator before closing the log.
 */
using System;
using System.Runtime.InteropServices;

namespace VideoLan
{
    public class VlcLog : IDisposable
    {
        internal IntPtr p_log = IntPtr.Zero;
        /// <summary>
        /// Zero means no iterator is open; Dispose and CloseLogs test this before freeing it.
        /// </summary>
        internal IntPtr p_iter = IntPtr.Zero;

        internal VlcLog(IntPtr p_instance)
        {
            p_log = InteropMethods.libvlc_log_open(p_instance);
            InteropMethods.CheckException();
        }

        ~VlcLog()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (p_iter != IntPtr.Zero)
                CloseLogs();
            if (p_log != IntPtr.Zero)
            {
                InteropMethods.libvlc_log_close(p_log);
                InteropMethods.CheckException();
            }
            // Zeroing the handle makes a second Dispose skip the native close.
            p_log = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        public UInt32 Count
        {
            get 
            { 
                UInt32  count = InteropMethods.libvlc_log_count(p_log);
                InteropMethods.CheckException();
                return count; 
            }
        }

        public void Clear()
        {
            InteropMethods.libvlc_log_clear(p_log);
            InteropMethods.CheckException();
        }

        public void OpenLogs()
        {
            // Freeing any earlier iterator means calling OpenLogs twice does not leave one behind.
            if (p_iter != IntPtr.Zero)
            {
                InteropMethods.libvlc_log_iterator_free(p_iter);
                InteropMethods.CheckException();
            }
            p_iter = InteropMethods.libvlc_log_get_iterator(p_log);
            InteropMethods.CheckException();
        }

        public bool EOF
        {
            get
            { 
                // EOF is true once the iterator has no next message, so OpenLogs must come first.
                bool    end = !InteropMethods.libvlc_log_iterator_has_next(p_iter); 
                InteropMethods.CheckException();
                return end;    
            }
        }

        public VlcLogMessage getLog()
        {
            VlcLogMessage msg = new VlcLogMessage();
            IntPtr p_msg = InteropMethods.libvlc_log_iterator_next(p_iter, ref msg);
            // The message at the returned pointer is copied into a managed struct, replacing
            // whatever the ref argument received.
            msg = (VlcLogMessage)Marshal.PtrToStructure(p_msg, typeof(VlcLogMessage));
            InteropMethods.CheckException();
            return msg;
        }

        public void CloseLogs()
        {
            if (p_iter != IntPtr.Zero)
            {
                InteropMethods.libvlc_log_iterator_free(p_iter);
                InteropMethods.CheckException();
            }
            p_iter = IntPtr.Zero;
            // Closing also clears the log, so messages already read are gone before a later
            // OpenLogs.
            Clear();
        }
    }
}
