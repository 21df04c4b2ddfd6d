/*
 * Provides typed event hubs for handlers that take zero to four arguments. Each register class
 * accepts only Action delegates of its own arity and forwards add, remove and subscribe to the
 * FEventRegisterBase members. Firing stays protected in the register classes. FEvent and
 * FEvent<T0> expose firing publicly as BroadCastEvent, so one hub instance is both where handlers
 * register and where the owner raises the event.
 */
using System;

/// <summary>
/// 无参的event
/// </summary>
public class FEvent : FEventRegister
{
    public void BroadCastEvent()
    {
        _BroadCastEvent();
    }
}
/// <summary>
/// 一个参数的event
/// </summary>
public class FEvent<T0> : FEventRegister<T0>
{
    /// <summary>
    /// Passes arg0 to the protected broadcast, which does nothing while no handler is registered.
    /// </summary>
    public void BroadCastEvent(T0 arg0)
    {
        _BroadCastEvent(arg0);
    }
}
/// <summary>
/// 三个参数的event
/// </summary>
public class FEvent<T0, T1, T2> : FEventRegister<T0, T1, T2>
{
    public void BroadCastEvent(T0 arg0, T1 arg1, T2 arg2)
    {
        _BroadCastEvent(arg0, arg1, arg2);
    }
}
/// <summary>
/// 无参的事件注册
/// </summary>
public abstract class FEventRegister : FEventRegisterBase
{
    public void AddEventHandler(Action cb)
    {
        _AddEventHandler(cb);
    }
    public void RemoveEventHandler(Action cb)
    {
        _RemoveEventHandler(cb);
    }
    /// <summary>
    /// Returns the IRelease that the base _Subscribe produces for the same callback.
    /// </summary>
    public IRelease Subscribe(Action cb)
    {
        return _Subscribe(cb);
    }
    /// <summary>
    /// Does nothing when _delegate is null; otherwise it casts the stored delegate back to Action
    /// and invokes it.
    /// </summary>
    protected void _BroadCastEvent()
    {
        if (_delegate != null)
        {
            var callback = _delegate as Action;
            callback();
        }
    }
}

/// <summary>
/// 一个参数的事件注册
/// </summary>
public abstract class FEventRegister<T0> : FEventRegisterBase
{
    public void AddEventHandler(Action<T0> cb)
    {
        _AddEventHandler(cb);
    }
    public void RemoveEventHandler(Action<T0> cb)
    {
        _RemoveEventHandler(cb);
    }
    public IRelease Subscribe(Action<T0> cb)
    {
        return _Subscribe(cb);
    }
    /// <summary>
    /// Uses the same null check as the parameterless version, casts to Action&lt;T0&gt; and passes
    /// the argument through.
    /// </summary>
    protected void _BroadCastEvent(T0 arg0)
    {
        if (_delegate != null)
        {
            var callback = _delegate as Action<T0>;
            callback(arg0);
        }
    }
}
/// <summary>
/// 两个参数的事件注册
/// </summary>
public abstract class FEventRegister<T0, T1> : FEventRegisterBase
{
    public void AddEventHandler(Action<T0, T1> cb)
    {
        _AddEventHandler(cb);
    }
    public void RemoveEventHandler(Action<T0, T1> cb)
    {
        _RemoveEventHandler(cb);
    }
    public IRelease Subscribe(Action<T0, T1> cb)
    {
        return _Subscribe(cb);
    }
    /// <summary>
    /// Follows the same pattern with two arguments, which reach the callback in the order given.
    /// </summary>
    protected void _BroadCastEvent(T0 arg0, T1 arg1)
    {
        if (_delegate != null)
        {
            var callback = _delegate as Action<T0, T1>;
            callback(arg0, arg1);
        }
    }
}
/// <summary>
/// 三个参数的事件注册
/// </summary>
public abstract class FEventRegister<T0, T1, T2> : FEventRegisterBase
{
    public void AddEventHandler(Action<T0, T1, T2> cb)
    {
        _AddEventHandler(cb);
    }
    public void RemoveEventHandler(Action<T0, T1, T2> cb)
    {
        _RemoveEventHandler(cb);
    }
    public IRelease Subscribe(Action<T0, T1, T2> cb)
    {
        return _Subscribe(cb);
    }
    protected void _BroadCastEvent(T0 arg0, T1 arg1, T2 arg2)
    {
        if (_delegate != null)
        {
            var callback = _delegate as Action<T0, T1, T2>;
            callback(arg0, arg1, arg2);
        }
    }
}
/// <summary>
/// 四个参数的事件注册
/// </summary>
public abstract class FEventRegister<T0, T1, T2, T3> : FEventRegisterBase
{
    public void AddEventHandler(Action<T0, T1, T2, T3> cb)
    {
        _AddEventHandler(cb);
    }
    public void RemoveEventHandler(Action<T0, T1, T2, T3> cb)
    {
        _RemoveEventHandler(cb);
    }
    public IRelease Subscribe(Action<T0, T1, T2, T3> cb)
    {
        return _Subscribe(cb);
    }
    /// <summary>
    /// The four-argument form also skips a null delegate and passes all four arguments in order.
    /// </summary>
    protected void _BroadCastEvent(T0 arg0, T1 arg1, T2 arg2, T3 arg3)
    {
        if (_delegate != null)
        {
            var callback = _delegate as Action<T0, T1, T2, T3>;
            callback(arg0, arg1, arg2, arg3);
        }
    }
}
