/*
 * Keeps the handlers of one event as a single multicast delegate. The typed register classes in
 * FEvent.cs add and remove through it; _Subscribe adds a handler and returns an IRelease whose
 * Release removes that handler again (once). Reading _delegate, as raising an event does, first
 * drops each handler whose target is a destroyed Unity object (one destroyed with its scene), since
 * it can no longer be called.
 */
using System;

public interface IRelease
{
    void Release();
}

public abstract class FEventRegisterBase
{
    private Delegate handlers;

    protected Delegate _delegate
    {
        get
        {
            if (handlers != null)
            {
                foreach (Delegate handler in handlers.GetInvocationList())
                {
                    if (handler.Target is UnityEngine.Object target && target == null)
                    {
                        handlers = Delegate.Remove(handlers, handler);
                    }
                }
            }
            return handlers;
        }
        set { handlers = value; }
    }

    protected void _AddEventHandler(Delegate cb)
    {
        _delegate = Delegate.Combine(_delegate, cb);
    }

    protected void _RemoveEventHandler(Delegate cb)
    {
        _delegate = Delegate.Remove(_delegate, cb);
    }

    protected IRelease _Subscribe(Delegate cb)
    {
        _AddEventHandler(cb);
        return new EventRelease(this, cb);
    }

    private class EventRelease : IRelease
    {
        private FEventRegisterBase owner;
        private readonly Delegate cb;

        public EventRelease(FEventRegisterBase owner, Delegate cb)
        {
            this.owner = owner;
            this.cb = cb;
        }

        public void Release()
        {
            if (owner != null)
            {
                owner._RemoveEventHandler(cb);
                owner = null;
            }
        }
    }
}
