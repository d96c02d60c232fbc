// class with no declared constructor
class EmptyClass {}
