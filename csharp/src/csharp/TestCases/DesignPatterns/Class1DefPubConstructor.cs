// Class with default public constructor
class Class1DefPubConstructor {
}
