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
        Stats.maxHealth = 100000; Stats.currentHealth = 100000;
        foreach (string other in new[] { "Slime(Clone)", "AngryMage(Clone)", "Spider" }) UnityEngine.Object.Destroy(Find(other));
        for (int i = 0; i < 15; i++) { Play("wait 1"); Play("show Skeleton(Clone)"); Play("show AttackSmoke(Clone)"); o.WriteLine(Find("Blood").GetComponent<UnityEngine.ParticleSystem>().playCount + " " + Stats.currentHealth + " " + Stats.IsDead); }
        foreach (var l in Output) o.WriteLine(l);
        Assert.Fail("dump");
    }
}
