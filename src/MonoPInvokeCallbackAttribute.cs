/*
 * Empty attribute whose constructor takes a Type and keeps nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
