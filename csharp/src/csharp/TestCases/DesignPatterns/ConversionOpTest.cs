/*
 * A struct that converts implicitly to byte, always giving 0, and explicitly from any string,
 * which it ignores.
 */
namespace conversion {
internal struct ConversionOpTest {

    // implicit conversion 
    public static implicit operator byte(ConversionOpTest t) {
        return (byte)0;
    }

    // explicit conversion 
    public static explicit operator ConversionOpTest(string s) {
        return new ConversionOpTest();
    }
}
}
