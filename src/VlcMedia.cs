using System;

namespace VideoLan
{
    ///<summary>
    /// LibVLC media descriptor
    ///</summary>
    public class VlcMedia : IDisposable
    {
        internal IntPtr p_media;

        /// <summary>
        /// Creates the media of an MRL such as file:///path.
        /// </summary>
        internal VlcMedia(IntPtr p_instance, string mrl)
        {
            p_media = InteropMethods.libvlc_media_new_location(p_instance, mrl);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Wraps a media reference that the caller already holds, so Dispose releases it.
        /// </summary>
        internal VlcMedia(IntPtr p_media)
        {
            this.p_media = p_media;
        }

        ///<summary>
        /// If not disposed manually, this will dispose it on object's death.
        ///</summary>
        ~VlcMedia()
        {
            Dispose();
        }

        ///<summary>
        /// Releasing the media.
        ///</summary>
        public void Dispose()
        {
            if (p_media != IntPtr.Zero)
                InteropMethods.libvlc_media_release(p_media);

            p_media = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adds an option, such as ":no-audio", used when the media is played.
        /// </summary>
        public void AddOption(string option)
        {
            InteropMethods.libvlc_media_add_option(p_media, option);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Gets the media resource locator.
        /// </summary>
        public string MRL
        {
            get
            {
                string mrl = InteropMethods.value(InteropMethods.libvlc_media_get_mrl(p_media));
                InteropMethods.CheckException();
                return mrl;
            }
        }

        /// <summary>
        /// Gets a meta value, or null when the media has none.
        /// </summary>
        public string GetMeta(VlcMeta meta)
        {
            string s = InteropMethods.value(InteropMethods.libvlc_media_get_meta(p_media, meta));
            InteropMethods.CheckException();
            return s;
        }

        /// <summary>
        /// Gets the current state of the media.
        /// </summary>
        public VlcState State
        {
            get
            {
                VlcState state = InteropMethods.libvlc_media_get_state(p_media);
                InteropMethods.CheckException();
                return state;
            }
        }

        /// <summary>
        /// Gets the statistics of the media while it plays.
        /// </summary>
        public VlcMediaStats Stats
        {
            get
            {
                VlcMediaStats stats = new VlcMediaStats();
                InteropMethods.libvlc_media_get_stats(p_media, ref stats);
                InteropMethods.CheckException();
                return stats;
            }
        }

        /// <summary>
        /// Gets the duration in milliseconds, or -1 while unknown.
        /// </summary>
        public long Duration
        {
            get
            {
                long duration = InteropMethods.libvlc_media_get_duration(p_media);
                InteropMethods.CheckException();
                return duration;
            }
        }

        /// <summary>
        /// Reads the meta data and tracks, and returns when done.
        /// </summary>
        public void Parse()
        {
            InteropMethods.libvlc_media_parse(p_media);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Starts reading the meta data and tracks, and returns at once.
        /// </summary>
        public void ParseAsync()
        {
            InteropMethods.libvlc_media_parse_async(p_media);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Gets whether the media has been parsed.
        /// </summary>
        public bool IsParsed
        {
            get
            {
                bool parsed = InteropMethods.libvlc_media_is_parsed(p_media);
                InteropMethods.CheckException();
                return parsed;
            }
        }
    }
}
