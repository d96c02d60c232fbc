/// <summary>
/// Circle implements Shape's abstract area as 3.14 times radius squared, truncated to int.
/// </summary>
public abstract class Shape {

   public abstract int area();
}

public class Circle : Shape {

   private int radius;
       
   public override int area() {
      return (int)(3.14*radius*radius);
   }

   public int Operation1() {return 0;}
}
