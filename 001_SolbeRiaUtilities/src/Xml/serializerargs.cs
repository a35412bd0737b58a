/*
 * Pairs a type with an ordered type list so Equals and GetHashCode treat the pair as one value.
 */
using System;

namespace SolbeRia.Utilities.Xml {
    /// <summary>
    /// This class is used as a key in dictionaries with XmlSerializer instances.
    /// Two keys are equal only if they have the same type and the same extraTypes
    /// in the same order.
    /// </summary>
    class SerializerArgs : IEquatable<SerializerArgs> {
        Type t;
        Type[] extraTypes;

        public SerializerArgs(Type t)
            : this(t, null) { }

        public SerializerArgs(Type t, Type[] extraTypes) {
            this.t = t;
            // A null list becomes an empty array, so the later loops need no null check and (t,
            // null) matches (t, new Type[0]).
            if (extraTypes == null)
                this.extraTypes = new Type[0];
            else
                this.extraTypes = extraTypes;
        }

        public bool Equals(SerializerArgs other) {
            if (other == null)
                return false;

            if (!t.Equals(other.t))
                return false;

            int n = extraTypes.Length;
            int m = other.extraTypes.Length;

            if (n != m)
                return false;

            for (int i = 0; i < n; i++) {
                if (!(this.extraTypes[i].Equals(other.extraTypes[i])))
                    return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            // Any object that is not a SerializerArgs casts to null and so compares unequal.
            return this.Equals(obj as SerializerArgs);
        }

        public override int GetHashCode() {
            int ret = t.GetHashCode();

            // XOR ignores order, so {A, B} and {B, A} share a hash while Equals still tells them
            // apart.
            foreach (Type type in extraTypes)
                ret ^= type.GetHashCode();

            return ret;
        }
    }
}
