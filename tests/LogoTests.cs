using Xunit;

// The scripts keep static state, so the test classes run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LogoTests {

	[Fact]
	public void FadesInAndOutThenLoadsTitleAtFrame240 () {
		Player p = new Player ("logo", 0, 1);
		Assert.Contains ("Fade color 0 0 0 0\n", p.Do ("wait 100"));
		string o = p.Do ("wait 139");
		Assert.Contains ("Fade color 0 0 0 1\n", o);
		Assert.DoesNotContain ("scene title", o);
		Assert.Contains ("scene title\n", p.Do ("wait 1"));
	}
}
