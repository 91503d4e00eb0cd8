// Stand-in for the Java.Lang boxes: String, ICharSequence, Number, Integer, Long, Double, Boolean (phone stand-in).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Java.Lang
{
    public interface ICharSequence : IEnumerable<char>, Android.Runtime.IJavaObject
    {
        int Length();
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value ?? string.Empty;
        }

        public int Length() => value.Length;

        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => value.GetEnumerator();

        public override string ToString() => value;

        public override bool Equals(object obj) => obj is String s && s.value == value;

        public override int GetHashCode() => value.GetHashCode();
    }

    public abstract class Number : Object
    {
        public abstract int IntValue();
        public abstract long LongValue();
        /// <summary>
        /// Java's Number leaves DoubleValue abstract; here it defaults to LongValue, so a subclass
        /// that doesn't override it drops any fraction.
        /// </summary>
        public virtual double DoubleValue() => LongValue();
    }

    public sealed class Integer : Number
    {
        readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public override int IntValue() => value;
        public override long LongValue() => value;
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer i && i.value == value;
        public override int GetHashCode() => value;
    }

    public sealed class Long : Number
    {
        readonly long value;

        public Long(long value)
        {
            this.value = value;
        }

        public override int IntValue() => (int)value;
        public override long LongValue() => value;
        public static implicit operator Long(long value) => new Long(value);
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Long l && l.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Double : Number
    {
        readonly double value;

        public Double(double value)
        {
            this.value = value;
        }

        public override int IntValue() => (int)value;
        public override long LongValue() => (long)value;
        public override double DoubleValue() => value;
        /// <summary>
        /// Prints 1.0 as "1", unlike Java, which gives "1.0".
        /// </summary>
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Double d && d.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Boolean : Object
    {
        readonly bool value;

        public Boolean(bool value)
        {
            this.value = value;
        }

        public bool BooleanValue() => value;
        public override string ToString() => value ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }
}
