using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VideoLan
{
    ///<summary>
    /// LibVLC media player
    ///</summary>
    public class VlcMediaPlayer : IDisposable
    {
        internal IntPtr p_instance;
        internal IntPtr p_media_player;

        private VlcAudio _Audio;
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
        private libvlc_callback_t _StateChangedCallback;
        private EventHandler<PositionChangedEventArgs> _PositionChanged;
        private EventHandler<StateChangedEventArgs> _StateChanged;

        internal VlcMediaPlayer(IntPtr p_instance)
        {
            this.p_instance = p_instance;
            p_media_player = InteropMethods.libvlc_media_player_new(p_instance);
            InteropMethods.CheckException();

            _Audio = new VlcAudio(this);
            _EventManager = new VlcEventManager(InteropMethods.libvlc_media_player_event_manager(p_media_player));
            InteropMethods.CheckException();
            _PositionChangedCallback = new libvlc_callback_t(OnPositionChanged);
            _StateChangedCallback = new libvlc_callback_t(OnStateChanged);
        }

        ///<summary>
        /// If not disposed manually, this will dispose it on object's death.
        ///</summary>
        ~VlcMediaPlayer()
        {
            Dispose();
        }

        ///<summary>
        /// Releasing the media player, with its event manager.
        ///</summary>
        public void Dispose()
        {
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
                IntPtr p_media = InteropMethods.libvlc_media_player_get_media(p_media_player);
                InteropMethods.CheckException();
                return p_media != IntPtr.Zero ? new VlcMedia(p_media) : null;
            }
            set
            {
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

        #region Events

        /// <summary>
        /// Raised on libVLC's thread as the position changes.
        /// </summary>
        public event EventHandler<PositionChangedEventArgs> PositionChanged
        {
            add
            {
                if (!_EventManager.IsAttached(VlcEventType.MediaPlayerPositionChanged))
                    _EventManager.AttachEvent(VlcEventType.MediaPlayerPositionChanged, _PositionChangedCallback, IntPtr.Zero);
                _PositionChanged += value;
            }
            remove
            {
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
                foreach (VlcEventType type in _StateEvents.Keys)
                    if (!_EventManager.IsAttached(type))
                        _EventManager.AttachEvent(type, _StateChangedCallback, IntPtr.Zero);
                _StateChanged += value;
            }
            remove
            {
                _StateChanged -= value;
                if (_StateChanged == null)
                    foreach (VlcEventType type in _StateEvents.Keys)
                        _EventManager.DetachEvent(type, _StateChangedCallback, IntPtr.Zero);
            }
        }

        private void OnPositionChanged(IntPtr p_event, IntPtr p_user_data)
        {
            VlcEvent e = (VlcEvent)Marshal.PtrToStructure(p_event, typeof(VlcEvent));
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
