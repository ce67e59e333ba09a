/*
 * Wraps Unity logging and adds assertions that throw UnityException. Because of the Conditional
 * attribute, each call is removed at compile time unless the calling code defines DEBUG, or ASSERT
 * for the asserts. The arguments of a removed call are not evaluated either, so no side effect
 * placed in them may be relied on.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class Common
{
    /// <summary>
    /// Like all methods here, this returns void, which the Conditional attribute requires.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    [Conditional("DEBUG")]
    public static void Log(string format, params object[] args)
    {
        // string.Format throws a FormatException when the format names more arguments than were
        // passed.
        UnityEngine.Debug.Log(string.Format(format, args));
    }

    [Conditional("DEBUG")]
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.LogWarning(message, context);
    }

    [Conditional("DEBUG")]
    public static void LogWarning(UnityEngine.Object context, string format, params object[] args)
    {
        UnityEngine.Debug.LogWarning(string.Format(format, args), context);
    }

    #region Warning

    /// <summary>
    /// The sense is the same as an assertion: the warning is logged only when the condition is
    /// false.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Warning(bool condition, object message)
    {
        if (!condition)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }

    [Conditional("DEBUG")]
    public static void Warning(bool condition, object message, UnityEngine.Object context)
    {
        if (!condition)
        {
            UnityEngine.Debug.LogWarning(message, context);
        }
    }

    [Conditional("DEBUG")]
    public static void Warning(bool condition, UnityEngine.Object context, string format, params object[] args)
    {
        if (!condition)
        {
            UnityEngine.Debug.LogWarning(string.Format(format, args), context);
        }
    }
    #endregion

    #region Assert
    /// <summary>
    /// Unlike the warnings, a false condition throws a UnityException and stops the caller, but
    /// only in builds that define ASSERT.
    /// </summary>
    [Conditional("ASSERT")]
    public static void Assert(bool condition)
    {
        if (!condition)
        {
            throw new UnityException();
        }
    }

    [Conditional("ASSERT")]
    public static void Assert(bool condition, string message)
    {
        if (!condition)
        {
            throw new UnityException(message);
        }
    }

    [Conditional("ASSERT")]
    public static void Assert(bool condition, string format, params object[] args)
    {
        if (!condition)
        {
            throw new UnityException(string.Format(format, args));
        }
    }

    #endregion
}
