interface BaseInterface1 {}
interface BaseInterface2 {}

class BaseClass1 {}

class SubClass1 : BaseClass1 {}  // base a base class 
/// <summary>
/// The base class must be listed before any interface.
/// </summary>
class SubClass2_BaseClass1_BaseInterface1 : BaseClass1 ,BaseInterface1   {}

// sublclass with base class and 2 interfaces
class SubClass2_BaseClass1_BaseInterface1_BaseInterface2 :
            BaseClass1 , BaseInterface1 , BaseInterface2{}
