/*
 * Declares a one-byte Kind enum with Square as Round shifted left once (2), a change delegate, and
 * an abstract generic Shape whose T must be a class with a parameterless constructor. Size is set
 * by the protected constructor and read by CompareTo and the int cast, and subclasses implement
 * Make.
 */
using System;
using Coll = System.Collections;
[assembly: CLSCompliant(true)]

namespace ProjA.Import
{
    // a kind of shape
    public enum Kind : byte { Round = 1, Square = Round << 1 }

    /// <summary>
    /// Count is passed by ref, so a handler can change the raiser's value.
    /// </summary>
    public delegate void Changed(object sender, ref int count);

    /// <summary>Base of shapes.</summary>
    public abstract partial class Shape<T> : A, IComparable where T : class, new()
    {
        public const int Sides = 4;
        protected readonly Sub.B[] grid = null;
        public event Changed OnChanged;
        public event EventHandler Moved { add { } remove { } }
        public int Size { get; private set; }
        public string this[int[,] cells] { get { return null; } }
        protected Shape(int size) : base() { Size = size; }
        ~Shape() { }
        public abstract T Make(out Missing.Thing thing, params object[] rest);
        public virtual int CompareTo(object other) { return Size - 1; }
        public static Shape<T> operator -(Shape<T> s) { return s; }
        /// <summary>
        /// Yields Size directly, so a shape of size 3 casts to 3.
        /// </summary>
        public static explicit operator int(Shape<T> s) { return s.Size; }
        internal struct Point { public double X; }
        private interface IDrawable { void Draw(); }
    }
}
