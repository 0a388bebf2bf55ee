using Xunit;

namespace Tests
{
	public class EngineSmokeTest
	{
		[Fact]
		public void Builds() { Assert.True(true); }
	}
}
