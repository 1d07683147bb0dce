// Stand-in helper for the headless engine: marks which component owns a piece of runtime state.
namespace UnityEngine
{
    // Instantiate copies fields shallowly, so a clone first shares its original's lists and
    // dictionaries. A component claims its state on use; a clone finds the claim is not its own
    // and makes fresh state, as Unity gives each copy its own.
    internal sealed class Owner
    {
        object o;

        // True when the slot was not yet this component's (the caller then makes its state).
        public static bool Claim(ref Owner slot, object o)
        {
            if (slot != null && ReferenceEquals(slot.o, o)) return false;
            slot = new Owner { o = o };
            return true;
        }
    }
}
