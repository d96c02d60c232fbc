/// <summary>
/// Holds one public and one private field plus two methods; classMethod1 does nothing, and
/// classMethod2 returns its argument unchanged.
/// </summary>
class MyClass {
    public string stringField;
    bool booleanField;
    protected void classMethod1 (int x,float y){}
    private string classMethod2 (string a) { return a;}
}
