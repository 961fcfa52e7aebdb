// Stand-in for the Delphi for .NET runtime assembly Borland.Delphi, which no registry serves.
// It holds only the members that src/TSC2.cs uses.

namespace Borland.Delphi
{
    /// <summary>Names the Delphi unit that a compiled class came from.</summary>
    [global::System.AttributeUsage (global::System.AttributeTargets.Class)]
    public sealed class TUnitNameAttribute : global::System.Attribute
    {
        public TUnitNameAttribute (string UnitName)
        {
        }
    }

    /// <summary>Base of a Delphi class reference (metaclass): the type that its instances have.</summary>
    public class TClass
    {
        protected global::System.RuntimeTypeHandle FInstanceTypeHandle;
    }
}

namespace Borland.Delphi.Units
{
    /// <summary>The Delphi System unit. Units run its class constructor before their own
    /// Initialization; this stand-in has nothing to set up.</summary>
    public sealed class System
    {
    }
}
