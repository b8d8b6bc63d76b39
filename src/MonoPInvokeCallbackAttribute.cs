/*
 * Declares an attribute whose constructor takes a Type and stores nothing.
 */
using System;

namespace AOT;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
