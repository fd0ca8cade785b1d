using System;

namespace VideoLan
{
    ///<summary>
    /// LibVLC instance
    ///</summary>
    public class VideoLanClient : IDisposable
    {
        internal IntPtr p_instance;

        /// <summary>
        /// Static, so it can be read without creating a client.
        /// </summary>
        public static string Version { get { return InteropMethods.value(InteropMethods.libvlc_get_version()); } }
        public static string Compiler { get { return InteropMethods.value(InteropMethods.libvlc_get_compiler()); } }
        public static string Changeset { get { return InteropMethods.value(InteropMethods.libvlc_get_changeset()); } }

        /// <summary>
        /// Creating VideoLanClient.
        /// </summary>
        /// <param name="args">Arguments to VideoLan.</param>
        /// <para>
        /// The first argument will be used as location to the VideoLan setup dirrectory if there is no custom.
        /// </para>
        public VideoLanClient(string[] args)
        {
            // With an empty array no engine is created and p_instance stays zero.
            if (args.Length > 0)
            {
                var cd = Environment.CurrentDirectory;
                // The current directory is switched to the install folder in args[0] only while
                // the engine is created, and the previous one is put back afterwards.
                Environment.CurrentDirectory = args[0];
                try
                {
                    // The whole array goes to the engine, so args[0] is passed as an argument as well.
                    p_instance = InteropMethods.libvlc_new(args.Length, args);
                    InteropMethods.CheckException();
                }
                finally
                {
                    Environment.CurrentDirectory = cd;
                }
            }
        }

        ///<summary>
        /// If not disposed manually, this will dispose it on object's death.
        ///</summary>
        ~VideoLanClient()
        {
            Dispose();
        }

        ///<summary>
        /// Releasing the instance.
        ///</summary>
        public void Dispose()
        {
            // Free allocated resources.
            if (p_instance != IntPtr.Zero)
                InteropMethods.libvlc_release(p_instance);

            // Zeroing the handle makes a second Dispose skip the release.
            p_instance = IntPtr.Zero;
            // After a manual Dispose the finalizer is not needed, so it will not call Dispose
            // again.
            GC.SuppressFinalize(this);
        }

        ///<summary>
        /// Gets or sets the log verbosity level.
        ///</summary>
        public uint LogVerbosity
        {
            get
            {
                var result = InteropMethods.libvlc_get_log_verbosity(p_instance);
                InteropMethods.CheckException();
                return result;
            }
            set
            {
                InteropMethods.libvlc_set_log_verbosity(p_instance, value);
                InteropMethods.CheckException();
            }
        }

        #region New instances

        /// <summary>
        /// Creates new Log instance
        /// </summary>
        /// <returns>log instance</returns>        
        public VlcLog NewLog()
        {
            return new VlcLog(p_instance);
        }

        /// <summary>
        /// Creates new media player
        /// </summary>
        /// <returns>media player instance</returns>
        public VlcMediaPlayer NewMediaPlayer()
        {
            return new VlcMediaPlayer(p_instance);
        }

        /// <summary>
        /// Creates new media.
        /// </summary>
        /// <param name="mrl">Address of location of file</param>
        /// <returns>VLC media instance</returns>
        public VlcMedia NewMedia(string mrl)
        {
            return new VlcMedia(p_instance, mrl);
        }
        #endregion New instances
    }
}
