/*
 * Native handle kinds: None is 0, then Environment 1, Fact 2, Instance 3.
 */
using System;

namespace Zallarel.ExpertSystem.Interop
{
    internal enum SystemHandleType : int
    {
        None = 0x0,
        Environment,
        Fact,
        Instance,
    }
}
