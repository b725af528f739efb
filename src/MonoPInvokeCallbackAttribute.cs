/*
 * Attribute that marks a method as a callback from native code; its constructor stores nothing.
 */
using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
