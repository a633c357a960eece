using Xunit;
using Xunit.Abstractions;
public class DebugRun : GameTest
{
    readonly ITestOutputHelper o;
    public DebugRun(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dump()
    {
        string script = System.Environment.GetEnvironmentVariable("DEBUG_SCRIPT");
        if (script == null) return;
        NewCharacter(int.Parse(System.Environment.GetEnvironmentVariable("DEBUG_CLASS") ?? "0"));
        Stats.skillLevels = new[] { 2, 2, 2, 2 };
        Play(System.IO.File.ReadAllText(script));
        foreach (var l in Output) o.WriteLine(l);
        Assert.Fail("dump");
    }
}
