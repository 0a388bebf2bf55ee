/*
 * Tests that DeploymentURLEncodedData decodes plus signs and percent escapes on load, writes an
 * escaped string that loads back into the same dictionary, and rejects bad input.
 */
using VelvaVo;
using Xunit;

namespace Tests
{
	public class UrlEncodedDataTests
	{
		[Fact]
		public void ValuesAreUnescapedOnLoadAndEscapedOnSave()
		{
			DeploymentURLEncodedData data = new DeploymentURLEncodedData();
			Assert.True(data.Load("name=ice+cream%26co&id=7"));
			Assert.True(data.TryGetValue("name", out string name));
			Assert.Equal("ice cream&co", name);

			DeploymentURLEncodedData copy = new DeploymentURLEncodedData();
			Assert.True(copy.Load(data.ToString()));
			Assert.Equal(data.ToDictionary(), copy.ToDictionary());
			Assert.DoesNotContain(" ", data.ToString());
		}

		[Theory]
		[InlineData("a=1&")]
		[InlineData("a=1&=2")]
		[InlineData("a=1&b=2=3")]
		[InlineData("a=1&a=2")]
		[InlineData("kept=yes")]
		public void AMalformedPairClearsEverything(string text)
		{
			DeploymentURLEncodedData data = new DeploymentURLEncodedData();
			// Load must return false for every input here and leave the dictionary empty, removing
			// even this pair that was set beforehand.
			data.Set("kept", "no");
			Assert.False(data.Load(text));
			Assert.Empty(data.ToDictionary());
		}
	}
}
