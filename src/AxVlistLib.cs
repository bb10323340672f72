/*
 * Hosts a COM list control in Windows Forms and turns its COM events into .NET events. AxctVList,
 * an AxHost, registers an AxctVListEventMulticaster as the sink for the control's _DVListEvents
 * interface in CreateSink and disconnects it in DetachSink. Each sink callback packs its arguments
 * into a payload object or a fresh EventArgs and calls the matching internal Raise method on the
 * host. That method invokes the subscribed handlers with the host as sender. For key callbacks,
 * the sink reads the payload's key field back after the handlers run and returns it through the
 * ref parameter, so a handler can change the key; all other payload fields flow one way only.
 */
namespace AxVlistLib
{
    using System;
    using System.Windows.Forms;

    // EVENTS FROM VLISTEvents
    public class _DVListEvents_TitleClickEvent
    {
        /// <summary>
        /// Public field rather than property, as in the other payloads; the column is forwarded one
        /// way only, so a handler's assignment never reaches the control.
        /// </summary>
        public short nColumn;

        public _DVListEvents_TitleClickEvent(short nColumn)
        {
            this.nColumn = nColumn;
        }
    }

    public delegate void _DVListEvents_TitleClickEventHandler(object sender, _DVListEvents_TitleClickEvent e);

    /// <summary>
    /// The index reaches handlers one way only, because the GetData callback takes it by value and
    /// reads nothing back from this payload.
    /// </summary>
    public class _DVListEvents_GetDataEvent
    {

        public int nIndex;

        public _DVListEvents_GetDataEvent(int nIndex)
        {
            this.nIndex = nIndex;
        }
    }
    public delegate void _DVListEvents_GetDataEventHandler(object sender, _DVListEvents_GetDataEvent e);

    /// <summary>
    /// After the handlers run, the sink returns keyCode to the control; a change to shift is
    /// dropped, because the callback receives shift by value.
    /// </summary>
    public class _DVListEvents_KeyUpEvent
    {
        public short keyCode;
        public short shift;

        public _DVListEvents_KeyUpEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }

    public class _DVListEvents_KeyPressEvent
    {
        /// <summary>
        /// Whatever value a handler leaves here replaces the control's key, because the sink copies
        /// it back into its ref parameter.
        /// </summary>
        public short keyAscii;

        public _DVListEvents_KeyPressEvent(short keyAscii)
        {
            this.keyAscii = keyAscii;
        }
    }

    /// <summary>
    /// Same write-back rule as the KeyUp payload: keyCode returns to the control and shift does
    /// not.
    /// </summary>
    public class _DVListEvents_KeyDownEvent
    {
        public short keyCode;
        public short shift;

        public _DVListEvents_KeyDownEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }

    public delegate void _DVListEvents_KeyUpEventHandler(object sender, _DVListEvents_KeyUpEvent e);
    public delegate void _DVListEvents_KeyPressEventHandler(object sender, _DVListEvents_KeyPressEvent e);
    public delegate void _DVListEvents_KeyDownEventHandler(object sender, _DVListEvents_KeyDownEvent e);



    /// <summary>
    /// The three mouse payloads have the same four fields, and all of them travel one way, since
    /// the mouse callbacks take every argument by value and read nothing back.
    /// </summary>
    public class _DVListEvents_MouseUpEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DVListEvents_MouseUpEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _DVListEvents_MouseDownEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DVListEvents_MouseDownEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _DVListEvents_MouseMoveEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DVListEvents_MouseMoveEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _DVListEvents_MouseUpEventHandler(object sender, _DVListEvents_MouseUpEvent e);
    public delegate void _DVListEvents_MouseDownEventHandler(object sender, _DVListEvents_MouseDownEvent e);
    public delegate void _DVListEvents_MouseMoveEventHandler(object sender, _DVListEvents_MouseMoveEvent e);


    /// <summary>
    /// Implements the control's event interface so the host can register an instance as the COM
    /// sink. Every callback forwards to a Raise method on the host and passes the host, not this
    /// object, as sender.
    /// </summary>
    public class AxctVListEventMulticaster : VlistLib._DVListEvents
    {
        /// <summary>
        /// Set once by the constructor and dereferenced by every callback, so it must not be null.
        /// </summary>
        private AxctVList parent;

        public AxctVListEventMulticaster(AxctVList parent)
        {
            this.parent = parent;
        }

        public virtual void TitleClick(short nColumn)
        {
            _DVListEvents_TitleClickEvent e = new _DVListEvents_TitleClickEvent(nColumn);
            parent.RaiseOnTitleClick(parent, e);
        }

        public virtual void GetData(int nIndex)
        {
            _DVListEvents_GetDataEvent e = new _DVListEvents_GetDataEvent(nIndex);
            parent.RaiseOnGetData(parent, e);
        }

        /// <summary>
        /// Argument-less callbacks such as Change, DblClick and Click create a new EventArgs on
        /// every call rather than sharing one instance.
        /// </summary>
        public virtual void Change()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnChange(parent, e);
        }

        public virtual void KeyUp(ref short keyCode, short shift)
        {
            _DVListEvents_KeyUpEvent e = new _DVListEvents_KeyUpEvent(keyCode, shift);
            parent.RaiseOnKeyUpEvent(parent, e);
            // Copying back after the handlers return lets a handler replace the key code. For
            // example, if a handler sets e.keyCode to 0, the control receives 0 instead of the
            // original code. With no handlers, the original value comes back unchanged.
            keyCode = e.keyCode;
        }

        public virtual void KeyPress(ref short keyAscii)
        {
            _DVListEvents_KeyPressEvent e = new _DVListEvents_KeyPressEvent(keyAscii);
            parent.RaiseOnKeyPressEvent(parent, e);
            // Write-back works as in KeyUp: the control sees the handler's keyAscii, or the
            // original value if no handler changed it.
            keyAscii = e.keyAscii;
        }

        public virtual void KeyDown(ref short keyCode, short shift)
        {
            _DVListEvents_KeyDownEvent e = new _DVListEvents_KeyDownEvent(keyCode, shift);
            parent.RaiseOnKeyDownEvent(parent, e);
            // Same write-back as KeyUp; shift is passed by value, so only keyCode can be altered.
            keyCode = e.keyCode;
        }

        /// <summary>
        /// The mouse callbacks return nothing to the control, so handler changes to the payload
        /// have no effect.
        /// </summary>
        public virtual void MouseUp(short button, short shift, int x, int y)
        {
            _DVListEvents_MouseUpEvent e = new _DVListEvents_MouseUpEvent(button, shift, x, y);
            parent.RaiseOnMouseUpEvent(parent, e);
        }

        public virtual void MouseDown(short button, short shift, int x, int y)
        {
            _DVListEvents_MouseDownEvent e = new _DVListEvents_MouseDownEvent(button, shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }

        public virtual void MouseMove(short button, short shift, int x, int y)
        {
            _DVListEvents_MouseMoveEvent e = new _DVListEvents_MouseMoveEvent(button, shift, x, y);
            parent.RaiseOnMouseMoveEvent(parent, e);
        }

        public virtual void DblClick()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnDblClick(parent, e);
        }

        public virtual void Click()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnClickEvent(parent, e);
        }
    }

    /// <summary>
    /// Hosts the ctVList control and raises the events that its sink forwards.
    /// </summary>
    public class AxctVList : AxHost
    {
        /// <summary>
        /// Connection between the sink and the control's event interface. CreateSink sets it, and
        /// DetachSink releases it. It stays null when connecting fails.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// The class id must be that of the installed ctVList control.
        /// </summary>
        public AxctVList() : base("a0f5985e-8f57-4de7-af52-d34236a865e4")
        {
        }

        /// <summary>
        /// Handlers attached to these events receive the host control as sender and the payload
        /// built by the sink.
        /// </summary>
        public event _DVListEvents_TitleClickEventHandler TitleClick;
        public event _DVListEvents_GetDataEventHandler GetData;
        public event EventHandler Change;
        /// <summary>
        /// These names differ from the inherited Control events KeyUp, KeyPress, KeyDown, MouseUp,
        /// MouseDown, MouseMove and Click. Code must subscribe to these names, not the inherited
        /// ones, to receive the COM control's notifications.
        /// </summary>
        public event _DVListEvents_KeyUpEventHandler KeyUpEvent;
        public event _DVListEvents_KeyPressEventHandler KeyPressEvent;
        public event _DVListEvents_KeyDownEventHandler KeyDownEvent;
        public event _DVListEvents_MouseUpEventHandler MouseUpEvent;
        public event _DVListEvents_MouseDownEventHandler MouseDownEvent;
        public event _DVListEvents_MouseMoveEventHandler MouseMoveEvent;
        public event EventHandler DblClick;
        public event EventHandler ClickEvent;

        protected override void CreateSink()
        {
            try
            {
                // GetOcx returns the underlying COM object. Any exception while connecting is
                // discarded, which leaves cookie null, and none of the events above are then
                // raised.
                cookie = new AxHost.ConnectionPointCookie(GetOcx(), new AxctVListEventMulticaster(this), typeof(VlistLib._DVListEvents));
            }
            catch (Exception)
            {
            }
        }

        protected override void DetachSink()
        {
            try
            {
                // Exceptions from disconnecting are discarded, including the one that follows when
                // a failed CreateSink left cookie null.
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each Raise method invokes handlers only when at least one is subscribed; with none, the
        /// payload is simply dropped.
        /// </summary>
        internal void RaiseOnTitleClick(object sender, _DVListEvents_TitleClickEvent e)
        {
            if (TitleClick != null)
            {
                TitleClick(sender, e);
            }
        }

        /// <summary>
        /// Handlers run synchronously inside the COM callback, so the control waits until they
        /// return.
        /// </summary>
        internal void RaiseOnGetData(object sender, _DVListEvents_GetDataEvent e)
        {
            if (GetData != null)
            {
                GetData(sender, e);
            }
        }

        internal void RaiseOnChange(object sender, EventArgs e)
        {
            if (Change != null)
            {
                Change(sender, e);
            }
        }

        internal void RaiseOnKeyUpEvent(object sender, _DVListEvents_KeyUpEvent e)
        {
            if (KeyUpEvent != null)
            {
                KeyUpEvent(sender, e);
            }
        }

        internal void RaiseOnKeyPressEvent(object sender, _DVListEvents_KeyPressEvent e)
        {
            if (KeyPressEvent != null)
            {
                KeyPressEvent(sender, e);
            }
        }

        /// <summary>
        /// Runs before the sink copies keyCode back, so every handler has returned by the time the
        /// control sees the value.
        /// </summary>
        internal void RaiseOnKeyDownEvent(object sender, _DVListEvents_KeyDownEvent e)
        {
            if (KeyDownEvent != null)
            {
                KeyDownEvent(sender, e);
            }
        }

        internal void RaiseOnMouseUpEvent(object sender, _DVListEvents_MouseUpEvent e)
        {
            if (MouseUpEvent != null)
            {
                MouseUpEvent(sender, e);
            }
        }

        internal void RaiseOnMouseDownEvent(object sender, _DVListEvents_MouseDownEvent e)
        {
            if (MouseDownEvent != null)
            {
                MouseDownEvent(sender, e);
            }
        }

        internal void RaiseOnMouseMoveEvent(object sender, _DVListEvents_MouseMoveEvent e)
        {
            if (MouseMoveEvent != null)
            {
                MouseMoveEvent(sender, e);
            }
        }

        internal void RaiseOnDblClick(object sender, EventArgs e)
        {
            if (DblClick != null)
            {
                DblClick(sender, e);
            }
        }

        /// <summary>
        /// Backs ClickEvent, which is separate from the inherited Control.Click event.
        /// </summary>
        internal void RaiseOnClickEvent(object sender, EventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(sender, e);
            }
        }
    }
}
