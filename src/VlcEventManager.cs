using System;
using System.Collections.Generic;

namespace VideoLan
{
    internal class VlcEventManager
    {

        /// <summary>
        /// Pointer to the event manager
        /// </summary>
        private IntPtr p_event_manager;

        /// <summary>
        /// List of currently attached events
        /// </summary>
        private List<VlcEventType> _AttachedEvents;

        /// <summary>
        /// Instantiates a new VlcEventManager instance
        /// </summary>
        /// <param name="p_event_manager">Pointer to the event manager</param>
        internal VlcEventManager(IntPtr p_event_manager)
        {
            this._AttachedEvents = new List<VlcEventType>();
            this.p_event_manager = p_event_manager;
        }

        /// <summary>
        /// Attaches a new event, or does nothing if the event has already been attached
        /// </summary>
        /// <param name="EventType">Type of event to attach</param>
        /// <param name="Callback">Callback function to use for the event</param>
        internal void AttachEvent(VlcEventType EventType, libvlc_callback_t Callback, IntPtr UserData)
        {
            // Tracking is by event type only, so a second attach of the same type with a different
            // callback or user data is ignored.
            if (_AttachedEvents.Contains(EventType)) return;

            InteropMethods.libvlc_event_attach(p_event_manager, EventType, Callback, UserData);
            InteropMethods.CheckException();

            // Recorded only after both interop calls return, so if either throws, the type stays
            // unrecorded and a later call tries again.
            _AttachedEvents.Add(EventType);
        }

        /// <summary>
        /// Detaches an existing event, or does nothing if the event has not been attached
        /// </summary>
        /// <param name="EventType">Type of event to detach</param>
        /// <param name="Callback">Callback function that was used for the event</param>
        internal void DetachEvent(VlcEventType EventType, libvlc_callback_t Callback, IntPtr UserData)
        {
            // Only the type is checked here, so whether the callback matches the attached one is
            // left to the native detach.
            if (!_AttachedEvents.Contains(EventType)) return;

            InteropMethods.libvlc_event_detach(p_event_manager, EventType, Callback, UserData);
            InteropMethods.CheckException();

            // Removed only after the native detach returns, matching the order in AttachEvent.
            _AttachedEvents.Remove(EventType);
        }

        /// <summary>
        /// Checks whether the specified event is attached
        /// </summary>
        /// <param name="EventType">Type of event to check</param>
        internal bool IsAttached(VlcEventType EventType)
        {
            return _AttachedEvents.Contains(EventType);
        }

    }

}
