namespace NS1 {

    // Class with default public constructor
    public class PubUnsafeCl {
    }
}
