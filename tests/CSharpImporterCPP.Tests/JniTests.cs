using Xunit;

public class JniTests
{
    [Fact]
    public void WithNoIdeServingTheProgIdNothingIsActive()
    {
        Assert.Equal("0", JavaHost.Program.Call("isVSIDEActive"));
        Assert.Null(JavaHost.Program.Call("getActiveSolution"));
    }
}
