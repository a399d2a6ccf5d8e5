/*
 * Routes plugin events to managed delegates. IGEPlugin_Events_SinkHelper implements
 * IGEPlugin_Events, and each of its seventeen handler methods passes its arguments, unchanged and
 * in the same order, to the matching public delegate field. A null field turns its event into a
 * no-op. A caller subscribes by assigning a delegate to a field and unsubscribes by setting the
 * field back to null. The constructor is internal, so only code in this assembly can create the
 * helper, and every instance starts with all delegates null and the cookie at zero.
 */
namespace GEPlugin
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM clients reach this
    /// object only through the interfaces it implements. FHidden marks the type as hidden in its
    /// type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IGEPlugin_Events_SinkHelper : IGEPlugin_Events
    {
        /// <summary>
        /// Each delegate field is public so that the owner can attach or detach handlers directly.
        /// A delegate combined with += is multicast, and invoking it calls every attached target in
        /// the order the targets were added.
        /// </summary>
        public IGEPlugin_Events_eventGEEventEmitterClickEventHandler m_eventGEEventEmitterClickDelegate;
        public IGEPlugin_Events_eventGEEventEmitterDblclickEventHandler m_eventGEEventEmitterDblclickDelegate;
        public IGEPlugin_Events_eventGEEventEmitterMouseoverEventHandler m_eventGEEventEmitterMouseoverDelegate;
        public IGEPlugin_Events_eventGEEventEmitterMousedownEventHandler m_eventGEEventEmitterMousedownDelegate;
        public IGEPlugin_Events_eventGEEventEmitterMouseupEventHandler m_eventGEEventEmitterMouseupDelegate;
        public IGEPlugin_Events_eventGEEventEmitterMouseoutEventHandler m_eventGEEventEmitterMouseoutDelegate;
        public IGEPlugin_Events_eventGEEventEmitterMousemoveEventHandler m_eventGEEventEmitterMousemoveDelegate;
        public IGEPlugin_Events_eventGEViewViewchangebeginEventHandler m_eventGEViewViewchangebeginDelegate;
        public IGEPlugin_Events_eventGEViewViewchangeendEventHandler m_eventGEViewViewchangeendDelegate;
        public IGEPlugin_Events_eventGEViewViewchangeEventHandler m_eventGEViewViewchangeDelegate;
        public IGEPlugin_Events_eventGEFetchKmlHelper_LoadEventHandler m_eventGEFetchKmlHelper_LoadDelegate;
        public IGEPlugin_Events_eventGEPluginFrameendEventHandler m_eventGEPluginFrameendDelegate;
        public IGEPlugin_Events_eventGEPluginDefaultfeatureclick_EventHandler m_eventGEPluginDefaultfeatureclick_Delegate;
        public IGEPlugin_Events_eventGEPluginBallooncloseEventHandler m_eventGEPluginBallooncloseDelegate;
        public IGEPlugin_Events_eventGEPluginTermsofuseclick_EventHandler m_eventGEPluginTermsofuseclick_Delegate;
        public IGEPlugin_Events_eventGEPluginBalloonmoved_EventHandler m_eventGEPluginBalloonmoved_Delegate;
        public IGEPlugin_Events_eventGEPluginBalloonchangenotify_EventHandler m_eventGEPluginBalloonchangenotify_Delegate;
        /// <summary>
        /// Holds an integer on behalf of the owner. The constructor sets it to 0, and no other code
        /// in this class reads or writes it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards the click event as-is. If the handler throws, the exception leaves this method
        /// and reaches whoever called the interface method, because nothing here catches it.
        /// </summary>
        public void eventGEEventEmitterClick(IGEEventEmitter a, int b, KmlMouseEventCoClass c)
        {
            // With no subscriber the event is dropped silently, and the method returns normally
            // without an error.
            if (m_eventGEEventEmitterClickDelegate != null)
            {
                m_eventGEEventEmitterClickDelegate(a, b, c);
                return;
            }
        }

        /// <summary>
        /// Same forwarding pattern as the click handler, for double-clicks. All seven mouse
        /// handlers share the signature (IGEEventEmitter, int, KmlMouseEventCoClass).
        /// </summary>
        public void eventGEEventEmitterDblclick(IGEEventEmitter a, int b, KmlMouseEventCoClass c)
        {
            if (m_eventGEEventEmitterDblclickDelegate != null)
            {
                m_eventGEEventEmitterDblclickDelegate(a, b, c);
                return;
            }
        }

        public void eventGEEventEmitterMouseover(IGEEventEmitter a, int b, KmlMouseEventCoClass c)
        {
            if (m_eventGEEventEmitterMouseoverDelegate != null)
            {
                m_eventGEEventEmitterMouseoverDelegate(a, b, c);
                return;
            }
        }

        /// <summary>
        /// The mouse-down and mouse-up events reach separate fields. A pair of handlers that need
        /// to see both events must therefore be assigned to both fields.
        /// </summary>
        public void eventGEEventEmitterMousedown(IGEEventEmitter a, int b, KmlMouseEventCoClass c)
        {
            if (m_eventGEEventEmitterMousedownDelegate != null)
            {
                m_eventGEEventEmitterMousedownDelegate(a, b, c);
                return;
            }
        }

        public void eventGEEventEmitterMouseup(IGEEventEmitter a, int b, KmlMouseEventCoClass c)
        {
            if (m_eventGEEventEmitterMouseupDelegate != null)
            {
                m_eventGEEventEmitterMouseupDelegate(a, b, c);
                return;
            }
        }

        public void eventGEEventEmitterMouseout(IGEEventEmitter a, int b, KmlMouseEventCoClass c)
        {
            if (m_eventGEEventEmitterMouseoutDelegate != null)
            {
                m_eventGEEventEmitterMouseoutDelegate(a, b, c);
                return;
            }
        }

        /// <summary>
        /// Mouse-move is forwarded on each call with no filtering. Any throttling has to happen
        /// inside the assigned delegate.
        /// </summary>
        public void eventGEEventEmitterMousemove(IGEEventEmitter a, int b, KmlMouseEventCoClass c)
        {
            if (m_eventGEEventEmitterMousemoveDelegate != null)
            {
                m_eventGEEventEmitterMousemoveDelegate(a, b, c);
                return;
            }
        }

        /// <summary>
        /// The three view-change handlers take (GEViewCoClass, int) and each forwards to its own
        /// field. Subscribing to begin does not also deliver change or end.
        /// </summary>
        public void eventGEViewViewchangebegin(GEViewCoClass a, int b)
        {
            if (m_eventGEViewViewchangebeginDelegate != null)
            {
                m_eventGEViewViewchangebeginDelegate(a, b);
                return;
            }
        }

        public void eventGEViewViewchangeend(GEViewCoClass a, int b)
        {
            if (m_eventGEViewViewchangeendDelegate != null)
            {
                m_eventGEViewViewchangeendDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Forwards only when m_eventGEViewViewchangeDelegate is set. Otherwise the call does
        /// nothing.
        /// </summary>
        public void eventGEViewViewchange(GEViewCoClass a, int b)
        {
            if (m_eventGEViewViewchangeDelegate != null)
            {
                m_eventGEViewViewchangeDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Passes the IKmlObject argument straight through. This method does no null check on it,
        /// so a null c reaches the handler as null.
        /// </summary>
        public void eventGEFetchKmlHelper_Load(GEFetchKmlHelper_CoClass a, int b, IKmlObject c)
        {
            if (m_eventGEFetchKmlHelper_LoadDelegate != null)
            {
                m_eventGEFetchKmlHelper_LoadDelegate(a, b, c);
                return;
            }
        }

        /// <summary>
        /// Forwards the frame-end event with the same two-argument shape as the view events.
        /// </summary>
        public void eventGEPluginFrameend(GEPluginCoClass a, int b)
        {
            if (m_eventGEPluginFrameendDelegate != null)
            {
                m_eventGEPluginFrameendDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// The only handler with six parameters. All six (a, b, c, d, e, f) go to the delegate in
        /// the same order, so the delegate type must match this exact order.
        /// </summary>
        public void eventGEPluginDefaultfeatureclick_(GEPluginCoClass a, int b, IKmlObject c, int d, int e, int f)
        {
            if (m_eventGEPluginDefaultfeatureclick_Delegate != null)
            {
                m_eventGEPluginDefaultfeatureclick_Delegate(a, b, c, d, e, f);
                return;
            }
        }

        /// <summary>
        /// Forwards balloon-close. The field is checked for null before each invocation, so a
        /// handler can be set or cleared between events.
        /// </summary>
        public void eventGEPluginBalloonclose(GEPluginCoClass a, int b)
        {
            if (m_eventGEPluginBallooncloseDelegate != null)
            {
                m_eventGEPluginBallooncloseDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Forwards the terms-of-use click with (GEPluginCoClass, int). It does nothing when no
        /// delegate is set.
        /// </summary>
        public void eventGEPluginTermsofuseclick_(GEPluginCoClass a, int b)
        {
            if (m_eventGEPluginTermsofuseclick_Delegate != null)
            {
                m_eventGEPluginTermsofuseclick_Delegate(a, b);
                return;
            }
        }

        public void eventGEPluginBalloonmoved_(GEPluginCoClass a, int b)
        {
            if (m_eventGEPluginBalloonmoved_Delegate != null)
            {
                m_eventGEPluginBalloonmoved_Delegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Passes the IGEAbstractBalloon argument to the delegate unchanged. This method does no
        /// checks on it.
        /// </summary>
        public void eventGEPluginBalloonchangenotify_(GEPluginCoClass a, int b, IGEAbstractBalloon c)
        {
            if (m_eventGEPluginBalloonchangenotify_Delegate != null)
            {
                m_eventGEPluginBalloonchangenotify_Delegate(a, b, c);
                return;
            }
        }

        /// <summary>
        /// Internal, so instances can only be created inside this assembly. The explicit
        /// assignments give the same values a new object already has, which leaves every event a
        /// no-op until a delegate is assigned.
        /// </summary>
        internal IGEPlugin_Events_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_eventGEEventEmitterClickDelegate = null;
            this.m_eventGEEventEmitterDblclickDelegate = null;
            this.m_eventGEEventEmitterMouseoverDelegate = null;
            this.m_eventGEEventEmitterMousedownDelegate = null;
            this.m_eventGEEventEmitterMouseupDelegate = null;
            this.m_eventGEEventEmitterMouseoutDelegate = null;
            this.m_eventGEEventEmitterMousemoveDelegate = null;
            this.m_eventGEViewViewchangebeginDelegate = null;
            this.m_eventGEViewViewchangeendDelegate = null;
            this.m_eventGEViewViewchangeDelegate = null;
            this.m_eventGEFetchKmlHelper_LoadDelegate = null;
            this.m_eventGEPluginFrameendDelegate = null;
            this.m_eventGEPluginDefaultfeatureclick_Delegate = null;
            this.m_eventGEPluginBallooncloseDelegate = null;
            this.m_eventGEPluginTermsofuseclick_Delegate = null;
            this.m_eventGEPluginBalloonmoved_Delegate = null;
            this.m_eventGEPluginBalloonchangenotify_Delegate = null;
        }
    }
}
