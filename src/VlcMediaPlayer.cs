/*
 * Wraps one native media player created on a libVLC instance and exposes its playback, chapter,
 * video output, track, marquee and adjust controls, mostly as members that make one native call
 * followed by InteropMethods.CheckException. The handle p_media_player is set by the constructor
 * and cleared by Dispose, which the finalizer also calls. Events pass through two native callbacks
 * kept in fields. Subscribing attaches them through the player's event manager, and the callbacks
 * read the native event and raise the managed handlers. StateChanged turns each event type into a
 * VlcState through _StateEvents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace VideoLan
{
    ///<summary>
    /// LibVLC media player
    ///</summary>
    public class VlcMediaPlayer : IDisposable
    {
        internal IntPtr p_instance;
        /// <summary>
        /// Native player handle; every member passes it to libVLC, and Dispose sets it to
        /// IntPtr.Zero.
        /// </summary>
        internal IntPtr p_media_player;

        /// <summary>
        /// Created once in the constructor over this player and returned unchanged by Audio.
        /// </summary>
        private VlcAudio _Audio;
        /// <summary>
        /// Built from the native player's event manager; every attach and detach of the two
        /// callbacks goes through it.
        /// </summary>
        private VlcEventManager _EventManager;

        /// <summary>
        /// The player's event types that StateChanged reports, each with the state it reports.
        /// </summary>
        private static readonly Dictionary<VlcEventType, VlcState> _StateEvents = new Dictionary<VlcEventType, VlcState>
        {
            { VlcEventType.MediaPlayerNothingSpecial, VlcState.NothingSpecial },
            { VlcEventType.MediaPlayerOpening, VlcState.Opening },
            { VlcEventType.MediaPlayerBuffering, VlcState.Buffering },
            { VlcEventType.MediaPlayerPlaying, VlcState.Playing },
            { VlcEventType.MediaPlayerPaused, VlcState.Paused },
            { VlcEventType.MediaPlayerStopped, VlcState.Stopped },
            { VlcEventType.MediaPlayerEndReached, VlcState.Ended },
            { VlcEventType.MediaPlayerEncounteredError, VlcState.Error }
        };

        /// <summary>
        /// The callbacks are fields so that their delegates live as long as the player, and so
        /// while they are attached.
        /// </summary>
        private libvlc_callback_t _PositionChangedCallback;
        /// <summary>
        /// Attached once for each of the eight event types in _StateEvents, so one delegate serves
        /// every state change.
        /// </summary>
        private libvlc_callback_t _StateChangedCallback;
        /// <summary>
        /// Holds the subscribed handlers; it becomes null when the last one is removed, and that is
        /// what triggers the native detach.
        /// </summary>
        private EventHandler<PositionChangedEventArgs> _PositionChanged;
        private EventHandler<StateChangedEventArgs> _StateChanged;

        /// <summary>
        /// The native player must exist before the event manager is fetched from it, so the steps
        /// run in this order.
        /// </summary>
        internal VlcMediaPlayer(IntPtr p_instance)
        {
            this.p_instance = p_instance;
            p_media_player = InteropMethods.libvlc_media_player_new(p_instance);
            InteropMethods.CheckException();

            _Audio = new VlcAudio(this);
            _EventManager = new VlcEventManager(InteropMethods.libvlc_media_player_event_manager(p_media_player));
            InteropMethods.CheckException();
            // Each callback delegate is created once, so every attach and detach passes the same
            // instance, and the field keeps it reachable while native code may call it.
            _PositionChangedCallback = new libvlc_callback_t(OnPositionChanged);
            _StateChangedCallback = new libvlc_callback_t(OnStateChanged);
        }

        ///<summary>
        /// If not disposed manually, this will dispose it on object's death.
        ///</summary>
        ~VlcMediaPlayer()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            Dispose();
        }

        ///<summary>
        /// Releasing the media player, with its event manager.
        ///</summary>
        public void Dispose()
        {
            // Clearing the handle after the release makes a second Dispose skip the native
            // release.
            if (p_media_player != IntPtr.Zero)
                InteropMethods.libvlc_media_player_release(p_media_player);

            p_media_player = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the audio settings of this player.
        /// </summary>
        public VlcAudio Audio { get { return _Audio; } }

        /// <summary>
        /// Gets or sets the media. The media got is a new reference of its own, to dispose.
        /// </summary>
        public VlcMedia Media
        {
            get
            {
                // Any media returned is wrapped in a VlcMedia whose Dispose releases it, so each
                // get hands the caller one object to dispose; with no media set, the result is
                // null.
                IntPtr p_media = InteropMethods.libvlc_media_player_get_media(p_media_player);
                InteropMethods.CheckException();
                return p_media != IntPtr.Zero ? new VlcMedia(p_media) : null;
            }
            set
            {
                // A null value passes IntPtr.Zero, which clears the player's media.
                InteropMethods.libvlc_media_player_set_media(p_media_player, value != null ? value.p_media : IntPtr.Zero);
                InteropMethods.CheckException();
            }
        }

        #region Playback

        public void Play()
        {
            InteropMethods.libvlc_media_player_play(p_media_player);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Toggles pause.
        /// </summary>
        public void Pause()
        {
            InteropMethods.libvlc_media_player_pause(p_media_player);
            InteropMethods.CheckException();
        }

        public void Stop()
        {
            InteropMethods.libvlc_media_player_stop(p_media_player);
            InteropMethods.CheckException();
        }

        public bool IsPlaying
        {
            get
            {
                bool playing = InteropMethods.libvlc_media_player_is_playing(p_media_player);
                InteropMethods.CheckException();
                return playing;
            }
        }

        public bool WillPlay
        {
            get
            {
                bool will = InteropMethods.libvlc_media_player_will_play(p_media_player);
                InteropMethods.CheckException();
                return will;
            }
        }

        public VlcState State
        {
            get
            {
                VlcState state = InteropMethods.libvlc_media_player_get_state(p_media_player);
                InteropMethods.CheckException();
                return state;
            }
        }

        /// <summary>
        /// Gets the length in milliseconds, or -1 when there is no media.
        /// </summary>
        public long Length
        {
            get
            {
                long length = InteropMethods.libvlc_media_player_get_length(p_media_player);
                InteropMethods.CheckException();
                return length;
            }
        }

        /// <summary>
        /// Gets or sets the time in milliseconds.
        /// </summary>
        public long Time
        {
            get
            {
                long time = InteropMethods.libvlc_media_player_get_time(p_media_player);
                InteropMethods.CheckException();
                return time;
            }
            set
            {
                InteropMethods.libvlc_media_player_set_time(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Gets or sets the position as a fraction of the length, from 0.0 to 1.0.
        /// </summary>
        public float Position
        {
            get
            {
                float position = InteropMethods.libvlc_media_player_get_position(p_media_player);
                InteropMethods.CheckException();
                return position;
            }
            set
            {
                InteropMethods.libvlc_media_player_set_position(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Gets or sets the playback rate, 1.0 being normal speed.
        /// </summary>
        public float Rate
        {
            get
            {
                float rate = InteropMethods.libvlc_media_player_get_rate(p_media_player);
                InteropMethods.CheckException();
                return rate;
            }
            set
            {
                InteropMethods.libvlc_media_player_set_rate(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        public bool IsSeekable
        {
            get
            {
                bool seekable = InteropMethods.libvlc_media_player_is_seekable(p_media_player);
                InteropMethods.CheckException();
                return seekable;
            }
        }

        public bool CanPause
        {
            get
            {
                bool can = InteropMethods.libvlc_media_player_can_pause(p_media_player);
                InteropMethods.CheckException();
                return can;
            }
        }

        /// <summary>
        /// Steps one frame forward while paused.
        /// </summary>
        public void NextFrame()
        {
            InteropMethods.libvlc_media_player_next_frame(p_media_player);
            InteropMethods.CheckException();
        }

        #endregion Playback

        #region Chapters and titles

        public int Chapter
        {
            get
            {
                int chapter = InteropMethods.libvlc_media_player_get_chapter(p_media_player);
                InteropMethods.CheckException();
                return chapter;
            }
            set
            {
                InteropMethods.libvlc_media_player_set_chapter(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        public int ChapterCount
        {
            get
            {
                int count = InteropMethods.libvlc_media_player_get_chapter_count(p_media_player);
                InteropMethods.CheckException();
                return count;
            }
        }

        public int ChapterCountForTitle(int title)
        {
            int count = InteropMethods.libvlc_media_player_get_chapter_count_for_title(p_media_player, title);
            InteropMethods.CheckException();
            return count;
        }

        public int Title
        {
            get
            {
                int title = InteropMethods.libvlc_media_player_get_title(p_media_player);
                InteropMethods.CheckException();
                return title;
            }
            set
            {
                InteropMethods.libvlc_media_player_set_title(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        public int TitleCount
        {
            get
            {
                int count = InteropMethods.libvlc_media_player_get_title_count(p_media_player);
                InteropMethods.CheckException();
                return count;
            }
        }

        public void PreviousChapter()
        {
            InteropMethods.libvlc_media_player_previous_chapter(p_media_player);
            InteropMethods.CheckException();
        }

        public void NextChapter()
        {
            InteropMethods.libvlc_media_player_next_chapter(p_media_player);
            InteropMethods.CheckException();
        }

        #endregion Chapters and titles

        #region Video output

        /// <summary>
        /// Gets or sets the window handle that video is drawn into.
        /// </summary>
        public IntPtr Drawable
        {
            get
            {
                IntPtr drawable = InteropMethods.libvlc_media_player_get_hwnd(p_media_player);
                InteropMethods.CheckException();
                return drawable;
            }
            set
            {
                InteropMethods.libvlc_media_player_set_hwnd(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Sets whether libVLC handles mouse events (true), or leaves them to the drawable (false).
        /// </summary>
        public bool MouseInput
        {
            set
            {
                // The native call takes an unsigned flag, so true becomes 1 and false becomes 0.
                InteropMethods.libvlc_video_set_mouse_input(p_media_player, value ? 1u : 0u);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Sets whether libVLC handles key events (true), or leaves them to the drawable (false).
        /// </summary>
        public bool KeyInput
        {
            set
            {
                InteropMethods.libvlc_video_set_key_input(p_media_player, value ? 1u : 0u);
                InteropMethods.CheckException();
            }
        }

        public void ToggleFullscreen()
        {
            InteropMethods.libvlc_toggle_fullscreen(p_media_player);
            InteropMethods.CheckException();
        }

        public bool Fullscreen
        {
            get
            {
                bool fullscreen = InteropMethods.libvlc_get_fullscreen(p_media_player);
                InteropMethods.CheckException();
                return fullscreen;
            }
            set
            {
                InteropMethods.libvlc_set_fullscreen(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Gets the video size of output num (0 for the first); false when there is no such output.
        /// </summary>
        public bool GetVideoSize(uint num, out uint width, out uint height)
        {
            // The out parameters are zeroed first because they go to native code by ref; a failed
            // call can leave them at 0.
            width = 0;
            height = 0;
            int result = InteropMethods.libvlc_video_get_size(p_media_player, num, ref width, ref height);
            InteropMethods.CheckException();
            // Any native result other than 0 is reported as false.
            return result == 0;
        }

        /// <summary>
        /// Gets or sets the scale factor, 0 fitting the video to the window.
        /// </summary>
        public float Scale
        {
            get
            {
                float scale = InteropMethods.libvlc_video_get_scale(p_media_player);
                InteropMethods.CheckException();
                return scale;
            }
            set
            {
                InteropMethods.libvlc_video_set_scale(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Gets or sets the aspect ratio such as "16:9"; null restores the source's.
        /// </summary>
        public string AspectRatio
        {
            get
            {
                string ratio = InteropMethods.value(InteropMethods.libvlc_video_get_aspect_ratio(p_media_player));
                InteropMethods.CheckException();
                return ratio;
            }
            set
            {
                InteropMethods.libvlc_video_set_aspect_ratio(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Gets or sets the crop geometry such as "16:9" or "20x20+4+4"; null removes cropping.
        /// </summary>
        public string CropGeometry
        {
            get
            {
                string geometry = InteropMethods.value(InteropMethods.libvlc_video_get_crop_geometry(p_media_player));
                InteropMethods.CheckException();
                return geometry;
            }
            set
            {
                InteropMethods.libvlc_video_set_crop_geometry(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Sets the deinterlace mode such as "blend"; null disables deinterlacing.
        /// </summary>
        public string Deinterlace
        {
            set
            {
                InteropMethods.libvlc_video_set_deinterlace(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Gets the number of video outputs.
        /// </summary>
        public uint HasVout
        {
            get
            {
                // The native call returns a count of outputs, so 0 means none.
                uint count = InteropMethods.libvlc_media_player_has_vout(p_media_player);
                InteropMethods.CheckException();
                return count;
            }
        }

        public float Fps
        {
            get
            {
                float fps = InteropMethods.libvlc_media_player_get_fps(p_media_player);
                InteropMethods.CheckException();
                return fps;
            }
        }

        /// <summary>
        /// Saves a snapshot of output num to a file; a width or height of 0 keeps the ratio.
        /// </summary>
        /// <returns>True on success</returns>
        public bool TakeSnapshot(uint num, string filePath, uint width, uint height)
        {
            int result = InteropMethods.libvlc_video_take_snapshot(p_media_player, num, filePath, width, height);
            InteropMethods.CheckException();
            // A native result of 0 maps to true and anything else to false.
            return result == 0;
        }

        #endregion Video output

        #region Video tracks, subtitles and teletext

        public int VideoTrackCount
        {
            get
            {
                int count = InteropMethods.libvlc_video_get_track_count(p_media_player);
                InteropMethods.CheckException();
                return count;
            }
        }

        /// <summary>
        /// Gets the names of the video tracks, keyed by their position in the list.
        /// </summary>
        public Dictionary<int, string> VideoTrackList
        {
            get
            {
                IntPtr tracks = InteropMethods.libvlc_video_get_track_description(p_media_player);
                InteropMethods.CheckException();
                // ReadTrackList releases the native list, so the pointer must not be used after
                // this line.
                return ReadTrackList(tracks);
            }
        }

        /// <summary>
        /// Gets or sets the video track by its id.
        /// </summary>
        public int VideoTrack
        {
            get
            {
                int track = InteropMethods.libvlc_video_get_track(p_media_player);
                InteropMethods.CheckException();
                return track;
            }
            set
            {
                InteropMethods.libvlc_video_set_track(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        /// <summary>
        /// Gets or sets the subtitle track by its id, -1 for none.
        /// </summary>
        public int Subtitle
        {
            get
            {
                int spu = InteropMethods.libvlc_video_get_spu(p_media_player);
                InteropMethods.CheckException();
                return spu;
            }
            set
            {
                InteropMethods.libvlc_video_set_spu(p_media_player, (uint)value);
                InteropMethods.CheckException();
            }
        }

        public int SubtitleCount
        {
            get
            {
                int count = InteropMethods.libvlc_video_get_spu_count(p_media_player);
                InteropMethods.CheckException();
                return count;
            }
        }

        /// <summary>
        /// Gets the names of the subtitle tracks, keyed by their position in the list.
        /// </summary>
        public Dictionary<int, string> SubtitleList
        {
            get
            {
                IntPtr tracks = InteropMethods.libvlc_video_get_spu_description(p_media_player);
                InteropMethods.CheckException();
                // Released inside ReadTrackList, as with the video list.
                return ReadTrackList(tracks);
            }
        }

        /// <summary>
        /// Adds a subtitle file to the playing media.
        /// </summary>
        /// <returns>True on success</returns>
        public bool SetSubtitleFile(string path)
        {
            // The native boolean is returned as is.
            bool result = InteropMethods.libvlc_video_set_subtitle_file(p_media_player, path);
            InteropMethods.CheckException();
            return result;
        }

        /// <summary>
        /// Gets or sets the teletext page.
        /// </summary>
        public int Teletext
        {
            get
            {
                int page = InteropMethods.libvlc_video_get_teletext(p_media_player);
                InteropMethods.CheckException();
                return page;
            }
            set
            {
                InteropMethods.libvlc_video_set_teletext(p_media_player, value);
                InteropMethods.CheckException();
            }
        }

        public void ToggleTeletext()
        {
            InteropMethods.libvlc_toggle_teletext(p_media_player);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Reads a track description list as VlcAudio.TrackList does, then releases it.
        /// </summary>
        private static Dictionary<int, string> ReadTrackList(IntPtr tracks)
        {
            // The dictionary keys are list positions 0, 1, 2 and so on, not the entries' i_id. A
            // three-entry list gives keys 0 to 2 whatever its ids are, so a key is not by itself a
            // value for VideoTrack or Subtitle, which take ids.
            Dictionary<int, string> results = new Dictionary<int, string>();
            IntPtr current = tracks;
            int track = 0;
            // The list is linked through p_next and ends at a null pointer; an empty list
            // (IntPtr.Zero) gives an empty dictionary.
            while (current != IntPtr.Zero)
            {
                VlcTrackDescription t = (VlcTrackDescription)Marshal.PtrToStructure(current, typeof(VlcTrackDescription));
                // The marshalled name is turned back into bytes with Encoding.Default and then
                // read as UTF-8, which changes how non-ASCII names come out.
                results[track] = Encoding.UTF8.GetString(Encoding.Default.GetBytes(t.psz_name));
                current = t.p_next;
                track++;
            }
            // The release comes after the walk because the loop reads p_next from each native
            // entry.
            InteropMethods.libvlc_track_description_release(tracks);
            return results;
        }

        #endregion Video tracks, subtitles and teletext

        #region Marquee and adjust

        public int GetMarqueeInt(libvlc_video_marquee_option_t option)
        {
            int value = InteropMethods.libvlc_video_get_marquee_int(p_media_player, option);
            InteropMethods.CheckException();
            return value;
        }

        public void SetMarqueeInt(libvlc_video_marquee_option_t option, int value)
        {
            InteropMethods.libvlc_video_set_marquee_int(p_media_player, option, value);
            InteropMethods.CheckException();
        }

        public string GetMarqueeString(libvlc_video_marquee_option_t option)
        {
            IntPtr text = InteropMethods.libvlc_video_get_marquee_string(p_media_player, option);
            InteropMethods.CheckException();
            // The text is copied into a managed string before libvlc_free releases the native
            // buffer; reversing the two lines would read freed memory.
            string value = InteropMethods.value(text);
            InteropMethods.libvlc_free(text);
            return value;
        }

        /// <summary>
        /// The text goes to libVLC as zero-terminated UTF-8.
        /// </summary>
        public void SetMarqueeString(libvlc_video_marquee_option_t option, string value)
        {
            // The terminating zero byte is appended here because libVLC reads the text up to it. A
            // null value concatenates as an empty string, so it sends just the terminator.
            byte[] text = Encoding.UTF8.GetBytes(value + "\0");
            InteropMethods.libvlc_video_set_marquee_string(p_media_player, option, text);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Gets an adjust option (libvlc_video_adjust_option_t) that takes an int.
        /// </summary>
        public int GetAdjustInt(uint option)
        {
            // The option is a plain uint, so any value reaches libVLC unchecked.
            int value = InteropMethods.libvlc_video_get_adjust_int(p_media_player, option);
            InteropMethods.CheckException();
            return value;
        }

        public void SetAdjustInt(uint option, int value)
        {
            InteropMethods.libvlc_video_set_adjust_int(p_media_player, option, value);
            InteropMethods.CheckException();
        }

        /// <summary>
        /// Gets an adjust option (libvlc_video_adjust_option_t) that takes a float.
        /// </summary>
        public float GetAdjustFloat(uint option)
        {
            // Same option numbering as GetAdjustInt, but read through the float getter.
            float value = InteropMethods.libvlc_video_get_adjust_float(p_media_player, option);
            InteropMethods.CheckException();
            return value;
        }

        public void SetAdjustFloat(uint option, float value)
        {
            InteropMethods.libvlc_video_set_adjust_float(p_media_player, option, value);
            InteropMethods.CheckException();
        }

        #endregion Marquee and adjust

        #region Events

        /// <summary>
        /// Raised on libVLC's thread as the position changes.
        /// </summary>
        public event EventHandler<PositionChangedEventArgs> PositionChanged
        {
            add
            {
                // AttachEvent runs on every subscription, before the handler is stored, so the
                // native callback is attached once for each add.
                _EventManager.AttachEvent(VlcEventType.MediaPlayerPositionChanged, _PositionChangedCallback, IntPtr.Zero);
                _PositionChanged += value;
            }
            remove
            {
                // The native callback is detached only when the last handler is gone. Removing a
                // handler that was never added leaves the list unchanged and detaches nothing
                // while others remain.
                _PositionChanged -= value;
                if (_PositionChanged == null)
                    _EventManager.DetachEvent(VlcEventType.MediaPlayerPositionChanged, _PositionChangedCallback, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Raised on libVLC's thread as the player's state changes.
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChanged
        {
            add
            {
                // All eight state event types from _StateEvents are attached for each
                // subscription, with the same callback.
                foreach (VlcEventType type in _StateEvents.Keys)
                    _EventManager.AttachEvent(type, _StateChangedCallback, IntPtr.Zero);
                _StateChanged += value;
            }
            remove
            {
                _StateChanged -= value;
                // Detaches all eight types only once no handler is left.
                if (_StateChanged == null)
                    foreach (VlcEventType type in _StateEvents.Keys)
                        _EventManager.DetachEvent(type, _StateChangedCallback, IntPtr.Zero);
            }
        }

        private void OnPositionChanged(IntPtr p_event, IntPtr p_user_data)
        {
            // p_event points to a native libvlc_event_t, which is copied into a managed VlcEvent
            // before use.
            VlcEvent e = (VlcEvent)Marshal.PtrToStructure(p_event, typeof(VlcEvent));
            // The handler is copied to a local first, so a removal on another thread between the
            // null check and the call cannot make the call hit null.
            EventHandler<PositionChangedEventArgs> handler = _PositionChanged;
            if (handler != null)
                handler(this, new PositionChangedEventArgs(e, p_user_data));
        }

        private void OnStateChanged(IntPtr p_event, IntPtr p_user_data)
        {
            VlcEvent e = (VlcEvent)Marshal.PtrToStructure(p_event, typeof(VlcEvent));
            EventHandler<StateChangedEventArgs> handler = _StateChanged;
            if (handler != null)
                handler(this, new StateChangedEventArgs(e, p_user_data, _StateEvents[e.type]));
        }

        #endregion Events
    }
}
