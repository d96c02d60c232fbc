/*
 * Overloads binary operators with mixed operand and return types. Each body ignores its operands
 * and returns a fixed value, null, or the current time.
 */
using System;

class BinaryOpTest
{
   /// <summary>
   /// The int operand comes first, so only int + BinaryOpTest matches, not the reverse order.
   /// </summary>
   public static float operator +(int i, BinaryOpTest t)
   {
      return 0.0f;
   }

  public static string operator -(BinaryOpTest t, float x)
  {
      return null;
  }   

   public static UnaryOpTest operator *(BinaryOpTest t, string a)
   {
      return null;
   }

   public static UnaryOpTest operator /(BinaryOpTest t, int x)
   {
      return null;
   }

  public static byte operator % (BinaryOpTest t, int i)
  {
   return 0; 
  }
  /// <summary>
  /// A unary operator that returns DateTime.Now, so each call gives a different value.
  /// </summary>
  public static DateTime operator ~(BinaryOpTest t)
   {
       return DateTime.Now;
   }   

   public static BinaryOpTest operator & (byte b, BinaryOpTest t)
   {
       return null;
   }

    public static bool operator | (BinaryOpTest i, bool b)
   {
       return true;
   }   
   
   /// <summary>
   /// C# requires == and != to be declared together; here both return null strings instead of bool.
   /// </summary>
   public static string operator ==(BinaryOpTest i, int x)
   {
       return null;
   }

   public static string operator !=(BinaryOpTest i, int x)
   {
       return null;
   }

   /// <summary>
   /// &lt; and &gt; must also be declared together, and so must &lt;= and &gt;=.
   /// </summary>
   public static bool operator < (BinaryOpTest i, int x)
   {
       return true;
   }   

   public static bool operator > (BinaryOpTest i, int x)
   {
       return false;
   }

   public static bool operator <= (BinaryOpTest i, int x)
   {
       return true;
   }   

    public static bool operator >= (BinaryOpTest i, int x)
   {
       return false;
   }

   public static bool operator << (BinaryOpTest i, int x)
   {
       return true;
   }   
   
   public static bool operator >> (BinaryOpTest i, int x)
   {
       return false;
   }

   /// <summary>
   /// Only int ^ BinaryOpTest matches this operator.
   /// </summary>
   public static string operator ^(int x, BinaryOpTest i)
    {
       return null;
   }
}
