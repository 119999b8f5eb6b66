/*
 * An attribute whose constructor takes one string and discards it, so applying it records only the
 * attribute itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using GoogleAnalyticsTracker.Core;
using GoogleAnalyticsTracker.Simple;
using MelvoVik;

namespace ObnoMex
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
