/*
 * Overloads all eight overloadable unary operators, with various return types; every body returns
 * a fixed value. The true and false operators must be declared together, and because true always
 * returns true, an if on an instance always takes the true branch.
 */
using System;

class UnaryOpTest
{
   public static float operator +(UnaryOpTest t)
   {
      return 0.0f;
   }

   public static string operator -(UnaryOpTest t)
   {
      return null;
   }

   public static UnaryOpTest operator ++(UnaryOpTest t)
   {
      return null;
   }

   public static UnaryOpTest operator --(UnaryOpTest t)
   {
      return null;
   }

   public static byte operator !(UnaryOpTest t)
   {
      return 0;
   }

   public static DateTime operator ~(UnaryOpTest t)
   {
      return DateTime.Now;
   }

   public static bool operator true(UnaryOpTest i)
   {
      return true;
   }

   public static bool operator false(UnaryOpTest i)
   {
      return false;
   }
}
