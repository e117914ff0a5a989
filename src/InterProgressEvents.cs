/*
 * Wraps an int or a bool in event arguments and lets a Publisher raise three events: percent
 * change, state change and connection change. Each public Raise method builds a new argument
 * object and hands it to a protected virtual On method, which subclasses may override. Raising an
 * event with no subscribers does nothing.
 */
using System;

namespace MillenniumPCGUI
{
    public class IntValueEventArgs : EventArgs
    {
        private int val;

        public IntValueEventArgs(int i) {val = i;}

        public int Val
        {
            get { return val; }
            set { val = value; }
        }
    }

    public class BoolValueEventArgs : EventArgs
    {
        private bool logic;
        public BoolValueEventArgs(bool i) { logic = i; }

        public bool Val
        {
            get { return logic; }
            set { logic = value; }
        }
    }

    public class Publisher
    {
        public event EventHandler<IntValueEventArgs> RaisePercentChangeEvent;
        public void RaisePctChgEvent(int percent)
        {
            OnRaisePctChgEvent(new IntValueEventArgs(percent));
        }
        protected virtual void OnRaisePctChgEvent(IntValueEventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            var handler = RaisePercentChangeEvent;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<IntValueEventArgs> RaiseStateChangeEvent;
        public void RaiseStChgEvent(int state)
        {
            OnRaiseStChgEvent(new IntValueEventArgs(state));
        }
        protected virtual void OnRaiseStChgEvent(IntValueEventArgs e)
        {
            var handler = RaiseStateChangeEvent;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<BoolValueEventArgs> RaiseConnectChangeEvent;
        public void RaiseConChgEvent(bool connection)
        {
            OnRaiseConnChgEvent(new BoolValueEventArgs(connection));
        }
        protected virtual void OnRaiseConnChgEvent(BoolValueEventArgs e)
        {
            var handler = RaiseConnectChangeEvent;
            if (handler != null)
                handler(this, e);
        }
    }
}
