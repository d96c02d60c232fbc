// Displays the class that demonstrates the pre-increment operator overloading
// ++case: Pre-increment

public class OperatorTest
{
   /// <summary>
   /// C# uses this single ++ for both prefix and postfix forms, and it returns a new instance each
   /// time.
   /// </summary>
   public static OperatorTest operator ++(OperatorTest t)
   {
      return new OperatorTest();
   }

   // modulas op
   public static OperatorTest operator % (OperatorTest t, int i)
   {
     return new OperatorTest();
   }

   // implicit conversion
   public static implicit operator byte (OperatorTest t)
   {
       return (byte)0;
   }
 }
