// A stand-in for the Small Basic library's Primitive, with only what src/Program.cs uses.
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// A value that is text or a number. Numbers are kept as text in the invariant culture, and
    /// text that is not a number counts as 0 in arithmetic.
    /// </summary>
    public struct Primitive
    {
        private readonly string text;

        private Primitive(string text)
        {
            this.text = text;
        }

        public static implicit operator Primitive(string text)
        {
            return new Primitive(text);
        }

        public static implicit operator Primitive(double number)
        {
            return new Primitive(number.ToString(CultureInfo.InvariantCulture));
        }

        public static explicit operator double(Primitive value)
        {
            double number;
            return double.TryParse(value.text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0d;
        }

        // Each side is converted to double on its own; a double beside a Primitive would pick
        // these operators again.
        public static Primitive operator -(Primitive value)
        {
            return -(double)value;
        }

        public static Primitive operator +(Primitive left, Primitive right)
        {
            return (double)left + (double)right;
        }

        public static Primitive operator -(Primitive left, Primitive right)
        {
            return (double)left - (double)right;
        }

        public static Primitive operator *(Primitive left, Primitive right)
        {
            return (double)left * (double)right;
        }

        public static Primitive operator >=(Primitive left, Primitive right)
        {
            return FromBoolean((double)left >= (double)right);
        }

        public static Primitive operator <=(Primitive left, Primitive right)
        {
            return FromBoolean((double)left <= (double)right);
        }

        public static Primitive operator ==(Primitive left, Primitive right)
        {
            return FromBoolean(left.ToString() == right.ToString());
        }

        public static Primitive operator !=(Primitive left, Primitive right)
        {
            return FromBoolean(left.ToString() != right.ToString());
        }

        public static bool ConvertToBoolean(Primitive value)
        {
            return value.ToString() == "True";
        }

        public override string ToString()
        {
            return text ?? "";
        }

        private static Primitive FromBoolean(bool truth)
        {
            return truth ? "True" : "False";
        }
    }
}
